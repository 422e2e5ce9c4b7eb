/*
 * Builds a zip at the persistent data path holding one table entry and loads it as an asset
 * bundle. LoadByte must then return the bundle's bytes instead of the Resources copy, and the
 * Resources copy again once the bundle is cleared. ClearAllAssetBundle runs at the start and in
 * finally, and the zip is deleted, so no bundle outlives the test.
 */
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

// Engine is global: run with the other tests that drive frames.
[Collection("GameServer")]
public class ResourceLoaderTests
{
	[Fact]
	public void ALoadedAssetBundleIsReadBeforeResourcesUntilItIsCleared()
	{
		Engine.Reset();
		ResourceLoader.ClearAllAssetBundle();   // bundles that an earlier host run downloaded
		TableTests.UseRepoResources();
		byte[] fromResources = ResourceLoader.LoadByte("Table/Download/Role");
		Assert.NotNull(fromResources);

		string file = "ResourceLoaderTests.unity3d";
		string local = Path.Combine(Application.persistentDataPath, file);
		byte[] inBundle = { 1, 2, 3 };
		using (var zip = ZipFile.Open(local, ZipArchiveMode.Create))
		using (var s = zip.CreateEntry("Table/Download/Role.bytes").Open())
		{
			s.Write(inBundle, 0, inBundle.Length);
		}
		try
		{
			bool? result = null;
			string bundleName = null;
			Assert.True(ResourceLoader.LoadAssetFileAsync(file, (ok, name) => { result = ok; bundleName = name; }));
			Assert.Null(result);
			// The load finishes over frames: the callback is still unset right after the call and
			// set after two frames.
			Engine.Frames(2);
			Assert.True(result);
			Assert.Equal("ResourceLoaderTests", bundleName);
			Assert.Equal(inBundle, ResourceLoader.LoadByte("Table/Download/Role"));

			ResourceLoader.ClearAssetBundle("ResourceLoaderTests");
			Assert.Equal(fromResources, ResourceLoader.LoadByte("Table/Download/Role"));
			// A bundle file that does not exist is refused at once, with false.
			Assert.False(ResourceLoader.LoadAssetFileAsync("Missing.unity3d", null));
		}
		finally
		{
			ResourceLoader.ClearAllAssetBundle();
			File.Delete(local);
		}
	}
}

/*
 * Builds a Mesh from vertex, triangle and UV arrays and attaches it to a given GameObject through
 * a MeshFilter and a MeshRenderer, adding either component when it is absent. Each constructor
 * calls Build, which creates the mesh through the overridable CreateMesh, fills it, assigns it to
 * the filter and then sets the renderer's material, optionally with a main texture first.
 * Afterwards the mesh can change through replaced vertices or a caller-supplied OnUpdateMesh
 * delegate, and the material's color can be set.
 */
using UnityEngine;

public class CustomMeshHolder
{
	protected GameObject rootObject;
	
	protected Mesh currentMesh;
	protected MeshFilter currentMeshFilter;
	protected MeshRenderer currentRenderer;
	
	public CustomMeshHolder(GameObject targetObject, Vector3[] vertices, int[] triangles, Vector2[] uvs, Material material)
	{
		rootObject = targetObject;
		// A null target is logged and pauses the editor, but construction still continues into
		// Build.
		if(rootObject == null){
			Debug.LogError("object is null");
			Debug.Break();
		}
		
		Build(vertices, triangles, uvs, material);
	}
	public CustomMeshHolder(GameObject targetObject, Vector3[] vertices, int[] triangles, Vector2[] uvs, Material material, Texture texture)
	{
		rootObject = targetObject;
		if(rootObject == null){
			Debug.LogError("object is null");
			Debug.Break();
		}
		
		Build(vertices, triangles, uvs, material, texture);
	}
	
	protected void Build(Vector3[] vertices, int[] triangles, Vector2[] uvs, Material material)
	{
		//create mesh
		currentMesh = CreateMesh();
		
		// If an override of CreateMesh returns null, no data, filter or renderer is set up.
		if(currentMesh != null){
			//set prot
			SetToMesh(vertices, triangles, uvs);
			//assign mesh
			SetMeshFilter(currentMesh);
			//set material and mesh renderer
			SetMeshRenderer(material);
		}
	}
	protected void Build(Vector3[] vertices, int[] triangles, Vector2[] uvs, Material material, Texture texture)
	{
		//create mesh
		currentMesh = CreateMesh();
		
		if(currentMesh != null){
			//set prot
			SetToMesh(vertices, triangles, uvs);
			//assign mesh
			SetMeshFilter(currentMesh);
			//set material and mesh renderer
			SetMeshRenderer(material, texture);
		}
	}

	/// <summary>
	/// ユーザメソッドでメッシュの内容を更新する
	/// </summary>
	/// <param name="delegateMethod"></param>
	/// <param name="option"></param>
	public void UpdateMesh(OnUpdateMesh delegateMethod, object option)
	{
		// The delegate receives the live mesh, so its edits take effect directly; option is passed
		// through unchanged.
		delegateMethod(currentMesh, option);
	}
	
	/// <summary>
	/// mesh inheritable construct method
	/// </summary>
	protected virtual Mesh CreateMesh()
	{
		var mesh = new Mesh();
		mesh.name = "customMesh";
		return mesh;
	}
	
	/// <summary>
	/// Fills the cached reference only when it is still null: first by looking the component up,
	/// then by adding one, so later calls reuse it.
	/// </summary>
	protected void GetComponent<ClassType>(GameObject gameObject, ref ClassType target) where ClassType : Component
	{
		if(target == null){
			target = gameObject.GetComponent<ClassType>();
			if(target == null){
				target = gameObject.AddComponent<ClassType>();
			}
		}
	}
	
	public Vector3[] GetVertex()
	{
		if(currentMesh == null){
			// Returns an empty array rather than null when there is no mesh.
			return new Vector3[0];
		}
		return currentMesh.vertices;
	}
	
	public void SetToMesh(Vector3[] vertices, int[] triangles, Vector2[] uvs)
	{
		if(currentMesh != null){
			// Vertices are assigned before triangles because Unity checks triangle indices against
			// the current vertex count.
			currentMesh.vertices = vertices;
			currentMesh.triangles = triangles;
			currentMesh.uv = uvs;
			currentMesh.RecalculateNormals();
		}
	}
	
	/// <summary>
	/// Keeps the existing triangles and UVs, so the new array should match the old vertex layout.
	/// </summary>
	public void SetToMesh(Vector3[] vertices)
	{
		if(currentMesh != null){
			currentMesh.vertices = vertices;
			currentMesh.RecalculateNormals();
		}
	}
	
	public void SetMaterialColor(Color color)
	{
		GetComponent<MeshRenderer>(rootObject, ref currentRenderer);
		if(currentRenderer != null){
			// Renderer.material gives this renderer its own material instance, so the color change
			// does not reach other users of the original material.
			currentRenderer.material.color = color;
		}
	}
	
	protected void SetMeshFilter(Mesh mesh)
	{
		GetComponent<MeshFilter>(rootObject, ref currentMeshFilter);
		if(currentMeshFilter != null){
			// The filter shares the same Mesh object that this holder edits, so later SetToMesh
			// calls show up without reassignment.
			currentMeshFilter.sharedMesh = mesh;
		}
	}
	
	protected void SetMeshRenderer(Material material) 
	{
		GetComponent<MeshRenderer>(rootObject, ref currentRenderer);
		currentRenderer.material = material;
	}

	protected void SetMeshRenderer(Material material, Texture texture)
	{
		// The texture is written onto the passed material object itself before it is assigned.
		material.mainTexture = texture;
		SetMeshRenderer(material);
	}

    public delegate void OnUpdateMesh(Mesh mesh, object option);
}

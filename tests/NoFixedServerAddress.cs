using System;
using System.Runtime.CompilerServices;

// No test may reach the server address written in ConnectorBase: until a test points GAME_SERVER_URL
// at a server stand-in, it points at a closed port of this machine.
static class NoFixedServerAddress
{
	/// <summary>
	/// A port nothing listens on here, so a stray request fails at once.
	/// </summary>
	public const string ClosedPort = "http://127.0.0.1:9/";

	/// <summary>
	/// Runs when the module loads, before any test or fixture, so no code ever sees the variable
	/// unset.
	/// </summary>
	[ModuleInitializer]
	internal static void Init()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", ClosedPort);
	}
}

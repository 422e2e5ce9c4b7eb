// Stand-in for UnityEngine enums (not Unity's code): only the names that src and the engine stand-in use.
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3,
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        ARGB32 = 5,
    }

    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3,
    }

    public enum LightType
    {
        Directional = 1,
        Point = 2,
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Depth = 3,
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
    }

    public enum AnimationBlendMode
    {
        Blend = 0,
    }
}

// Stand-in for Unity's engine (not Unity's code): AudioClip, a named sound asset (nothing sounds).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { name = ""; }
    }
}

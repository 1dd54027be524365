// Stand-in for MasterAudio, the audio plug-in: plays nothing and logs each sound and clip asked for.
namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static void PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null)
        {
            UnityEngine.Debug.Log("sound: " + sType);
        }

        public static void TriggerPlaylistClip(string clipName)
        {
            UnityEngine.Debug.Log("music: " + clipName);
        }
    }
}

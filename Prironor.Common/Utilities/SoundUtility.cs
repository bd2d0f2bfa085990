using System;
using System.IO;
using System.Media;
using System.Runtime.CompilerServices;
using Prironor.Common.Config;
using Prironor.Log;

namespace Prironor.Common.Utilities
{
    /// <summary>
    /// Prompt sounds for trade events: the .wav files of the Sound folder beside the program,
    /// played when sounds are switched on in the system settings. A missing file stays silent.
    /// </summary>
    public class SoundUtility
    {
        private static readonly SoundUtility instance = new SoundUtility();

        public static SoundUtility GetInstance()
        {
            return instance;
        }

        public void PlayTradeSound() { Play("Trade.wav"); }
        public void PlayEntrustSucceed() { Play("EntrustSucceed.wav"); }
        public void PlayEntrustFailed() { Play("EntrustFailed.wav"); }
        public void PlayCancelSucceedSound() { Play("CancelSucceed.wav"); }
        public void PlayInstructAdd() { Play("InstructAdd.wav"); }
        public void PlayInstructRejected() { Play("InstructRejected.wav"); }
        public void PlayInstructFinished() { Play("InstructFinished.wav"); }
        public void PlayAlertSound() { Play("Alert.wav"); }

        private void Play(string fileName)
        {
            if (!ConfigManager.GetInstance().SystemConfig.EnableSound)
                return;
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sound", fileName);
            if (!File.Exists(path))
                return;
            try
            {
                PlayFile(path);
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "SoundUtility.Play " + fileName);
            }
        }

        // Kept apart so the sound library is loaded only when there is a file to play.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PlayFile(string path)
        {
            new SoundPlayer(path).Play();
        }
    }
}

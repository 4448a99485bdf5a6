// Stand-in for System.Speech (text to speech), which Mono lacks and which needs a sound
// device: a SpeechSynthesizer with one installed voice whose SpeakAsync writes the words to
// standard output. Only the members the program calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Speech.Recognition
{
}

namespace System.Speech.Synthesis
{
    public class VoiceInfo
    {
        internal VoiceInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class InstalledVoice
    {
        internal InstalledVoice(VoiceInfo info)
        {
            VoiceInfo = info;
        }

        public VoiceInfo VoiceInfo { get; }
    }

    public class SpeechSynthesizer
    {
        private static readonly ReadOnlyCollection<InstalledVoice> voices =
            new ReadOnlyCollection<InstalledVoice>(new List<InstalledVoice> { new InstalledVoice(new VoiceInfo("Console Voice")) });

        private VoiceInfo voice = voices[0].VoiceInfo;

        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices()
        {
            return voices;
        }

        public void SelectVoice(string name)
        {
            foreach (InstalledVoice v in voices)
            {
                if (v.VoiceInfo.Name == name)
                {
                    voice = v.VoiceInfo;
                    return;
                }
            }
            throw new ArgumentException("No installed voice is named '" + name + "'.", nameof(name));
        }

        public void SpeakAsync(string textToSpeak)
        {
            Console.Out.WriteLine("SPEECH (" + voice.Name + "): " + textToSpeak);
            Console.Out.Flush();
        }
    }
}

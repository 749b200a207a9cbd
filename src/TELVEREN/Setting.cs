using System;

namespace TELVEREN
{
    [Serializable]
    public class Settings
    {
        public string OutputFolder { get; set; }
    }
}

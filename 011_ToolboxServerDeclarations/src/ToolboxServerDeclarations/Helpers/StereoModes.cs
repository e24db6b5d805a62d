using Toolbox.General;

namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    public static class StereoModes
    {
        /// <summary>
        /// The stereo mode of a task that does (<paramref name="accountStereo"/>) or does not take stereo centres into account.
        /// </summary>
        public static StereoMode ToStereoMode(bool accountStereo)
        {
            return accountStereo ? StereoMode.AccountStereo : StereoMode.IgnoreStereo;
        }
    }
}

/*
 * Values shared between the sign-in screens and the login call. CheckCode is the device code the
 * user typed in the unauthorised-device window; the next login sends it with the account.
 */
namespace Core.Plugin
{
    public static class PluginContext
    {
        public static string CheckCode { get; set; }
    }
}

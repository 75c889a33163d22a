/*
 * Parts of a login reply: which designers the account may use (Listoutput) and the tenant's help
 * and notice texts (ClientInfo).
 */
namespace Business.Entity.Login
{
    /// <summary>
    /// Plain holder with settable string properties and no constructor logic; a property the reply
    /// does not set stays null.
    /// </summary>
    public class LoginListOutput
    {
        public string BlankDesigner { get; set; }
        public string CustomDesigner { get; set; }
    }

    /// <summary>
    /// Every property here is a string with no default value, so any text that is not filled in
    /// reads as null rather than empty, and code that shows these texts must handle that.
    /// </summary>
    public class LoginClientInfo
    {
        public string PhoneDesignerHelpEmailUrl { get; set; }
        public string ClientKefuGuideMsg { get; set; }
        public string FixDataMsg { get; set; }
        public string MinGuideMsg { get; set; }
        public string MaxGuideMsg { get; set; }
        public string BeizhuGuideMsg { get; set; }
        public string BuyQRMsg { get; set; }
        public string GrantLicenceMsg { get; set; }
        public string DeviceBindingMsg { get; set; }
        public string OfflineMsg { get; set; }
        public string PhoneDesignerHelpPhone { get; set; }
        public string PhoneDesignerHelpQQ { get; set; }
        public string KefuWorkingGuidePageImg { get; set; }
        public string KefuWorkingGuidePage { get; set; }
        public string NoAuthMsg { get; set; }
    }
}

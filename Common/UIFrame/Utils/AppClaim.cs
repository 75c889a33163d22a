/*
 * What the server states about the signed-in user: one claim (Type, Value) with further claim
 * Lines, the device record and the user's place in the organisation.
 */
using System;
using System.Collections.Generic;

namespace Common.UIFrame.Utils
{
    public class AppClaim
    {
        public string Type { get; set; }
        public string Value { get; set; }
        public List<AppClaimLine> Lines { get; set; } = new List<AppClaimLine>();

        /// <summary>
        /// The device record sent with the claim, if any.
        /// </summary>
        public object AppBaseInfo { get; set; }

        public Guid UserID { get; set; }
        public string UserName { get; set; }
        public string UserExName { get; set; }
        public string DepartmentID { get; set; }
        public string DepartmentName { get; set; }
        public string UpDepartment { get; set; }
        public string UpDepartmentName { get; set; }
        public string UpCompany { get; set; }
        public string UpCompanyName { get; set; }
        public string Area { get; set; }
    }

    public class AppClaimLine
    {
        public string Type { get; set; }
        public string Value { get; set; }
    }
}

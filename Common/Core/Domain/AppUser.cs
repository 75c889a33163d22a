/*
 * The signed-in user as the client keeps it, built from an AppClaim.
 */
namespace Core.Domain
{
    public class AppUser
    {
        public string UserID { get; set; }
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
}

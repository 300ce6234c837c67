/*
 * Pairs a login result string with a role result string.
 */
namespace Lordalia.Portable.SqliteModel
{
    public class LoginRoleResult
    {
        public string LoginRes { get; set; }
        public string RoleRes { get; set; }
    }
}

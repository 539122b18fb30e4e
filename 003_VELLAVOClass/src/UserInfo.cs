/*
 * Holds one user's id, name and password as settable properties, which default to 0 and empty
 * strings; Pub keeps the current user in CurUserInfo.
 */
namespace VELLAVO.Class
{
    public class UserInfo
    {
        private int id = 0;
        private string username = "";
        private string password = "";
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string UserName
        {
            get { return username; }
            set { username = value; }
        }
        public string PassWord
        {
            get { return password; }
            set { password = value; }
        }
    }
}

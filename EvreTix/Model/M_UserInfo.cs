namespace EvreTix.Model
{
    /// <summary>
    /// 用户 (table UserInfo); UserName is null when nobody is signed in
    /// </summary>
    public class M_UserInfo
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
    }
}

/*
 * User record for data binding: six properties hold the user's id, name, password, role,
 * department and section. Each setter stores its backing field and then calls
 * NotifyPropertyChanged with the property's own name, which raises PropertyChanged so bound views
 * can refresh. The event is the only state shared by all properties; outside code may also call
 * NotifyPropertyChanged directly.
 */
using System;
using System.ComponentModel;
namespace NetAnalysis.Common
{
    /// <summary>
    /// 用户类
    /// </summary>
    public class UserInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Both constructors leave every field at its default: userid 0 and the string properties
        /// null.
        /// </summary>
        public UserInfo() { }
        public UserInfo(string userId) { }
        private int _userid;
        /// <summary>
        /// 用户号码
        /// </summary>
        public int userid
        {
            set
            {
                _userid = value;
                // The field is set before notifying, so handlers reading the getter see the new
                // value; there is no equality check, so assigning the same value still raises the
                // event.
                NotifyPropertyChanged("userid");
            }
            get { return _userid; }
        }

        private string _username;
        /// <summary>
        /// 用户名
        /// </summary>
        public string username
        {
            set
            {
                _username = value;
                NotifyPropertyChanged("username");
            }
            get { return _username; }
        }
        private string _userpwd;
        /// <summary>
        /// 用户密码
        /// </summary>
        public string userpwd
        {
            set
            {
                _userpwd = value;
                NotifyPropertyChanged("userpwd");
            }
            get { return _userpwd; }
        }
        private string _roleid;
        /// <summary>
        /// 用户角色
        /// </summary>
        public string roleid
        {
            set
            {
                _roleid = value;
                NotifyPropertyChanged("roleid");
            }
            get { return _roleid; }
        }
       
        private string _familyname;
        /// <summary>
        /// 部门名称
        /// </summary>
        public string familyname
        {
            set
            {
                _familyname = value;
                NotifyPropertyChanged("familyname");
            }
            get { return _familyname; }
        }

        private string _sectionname;
        /// <summary>
        /// 科室名称
        /// </summary>
        public string sectionname
        {
            set
            {
                _sectionname = value;
                NotifyPropertyChanged("sectionname");
            }
            get { return _sectionname; }
        }
        /// <summary>
        /// 判断该用户是否有某个权限
        /// </summary>
        /// <param name="rightCode">权限代码</param>
        /// <returns>返回布尔类型，如找到请权限代码则返回true，反之则返回false</returns>
        public bool HasRight(string rightCode)
        {
            return true;

        }


        /// <summary>
        /// Raised by every property setter through NotifyPropertyChanged below.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Listeners match by name, so the string passed must equal the property name exactly; with
        /// no handler attached the event is null and nothing is raised.
        /// </summary>
        public void NotifyPropertyChanged(String propertyName)
        {

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }
    }
}

/*
 * Supplies the application's data services (login, operator lookup, rights checks, display
 * formats, sound and menu history) through virtual methods that a subclass overrides, while each
 * base version returns false, an empty value or null, and some also show a message through
 * AppTools.ShowMessage. Non-virtual overloads of CheckRight and GetDisplayFormat fill in default
 * arguments and forward to the virtual overloads, so overriding the fuller overload changes both.
 * GetPlaySound loads the sound settings through PlaySoundGet and caches them in the properties,
 * with ibGetPlaySound stopping later reloads once a load has succeeded.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GALDADEX.Pub
{
    /// <summary>
    /// （二次开发扩展模块）应用系统的数据交互类
    /// </summary>
    public class AppDataProvider 
    {
        /// <summary>
        /// 登入系统
        /// </summary>
        /// <param name="vsOperatorId">操作员代码</param>
        /// <param name="vsPassword">口令</param>
        /// <param name="vsOperatorName">操作员姓名（返回值）</param>
        /// <param name="vsOperatorSign">签名文件名（返回值）</param>
        /// <returns>是否成功</returns>
        public virtual bool CheckLogin(string vsOperatorId, string vsPassword, ref string vsOperatorName, ref string vsOperatorSign)
        {
            // The base version always rejects a login and leaves both ref outputs as the caller
            // passed them; an override must return true and fill them for a login to succeed.
            return false;
        }

        /// <summary>
        /// 选择操作员
        /// </summary>
        /// <param name="vsSelectCode">键入框中已键入的代码</param>
        /// <param name="vsOperatorId">操作员代码（需替换的源值）</param>
        /// <param name="vsOperatorName">操作员姓名（需替换的源值）</param>
        /// <returns>是否成功</returns>
        public virtual bool OptOperator(string vsSelectCode, ref string vsOperatorId, ref string vsOperatorName)
        {
            // Shows a message before returning false, so a caller that reaches this base version
            // sees a notice rather than a silent failure; the ref values keep what was passed in.
            AppTools.ShowMessage("没有实现〖选择操作员〗功能！");
            return false;
        }

        /// <summary>
        /// 获取操作员列表
        /// </summary>
        /// <returns>操作员数据集</returns>
        public virtual BindingSource OptOperator()
        {
            AppTools.ShowMessage("没有实现〖选择操作员〗功能！");
            // Returns an empty BindingSource rather than null, so code that binds the result to a
            // control still receives a usable object.
            return new BindingSource();
        }

        /// <summary>
        /// 进入系统功能模块
        /// </summary>
        /// <param name="vsOperatorId">操作员代码</param>
        /// <param name="vsRightId">权限代码</param>
        /// <param name="vsSysLogId">系统日志代码（返回值）</param>
        /// <returns>是否成功</returns>
        public virtual bool FuncLogon(string vsOperatorId, string vsRightId, ref string vsSysLogId)
        {
            // vsSysLogId is left unchanged, so a caller sees whatever value it passed in.
            AppTools.ShowMessage("没有实现〖进入系统功能模块〗功能！");
            return false;
        }

        /// <summary>
        /// 退出系统功能模块
        /// </summary>
        /// <param name="vsSysLogId">系统日志代码</param>
        /// <returns>是否成功</returns>
        public virtual bool FuncLogoff(string vsSysLogId)
        {
            AppTools.ShowMessage("没有实现〖退出系统功能模块〗功能！");
            return false;
        }

        /// <summary>
        /// 检查系统权限
        /// </summary>
        /// <param name="vsOperatorId">操作员代码</param>
        /// <param name="vsRightId">权限代码</param>
        /// <returns>是否有权限</returns>
        public virtual bool CheckRight(string vsOperatorId, string vsRightId, bool vbShowNoRight)
        {
            // vbShowNoRight is not read here; the base version always shows its message and denies
            // the right.
            AppTools.ShowMessage("没有实现〖检查系统权限〗功能！");
            return false;
        }
        public bool CheckRight(string vsOperatorId, string vsRightId)
        {
            // Forwards with vbShowNoRight set to true, so an override of the three-argument
            // version also decides the result of this non-virtual overload.
            return CheckRight(vsOperatorId, vsRightId, true);
        }

        /// <summary>
        /// 应用系统的名称
        /// </summary>
        public virtual string GetDinnerName()
        {
            return "";
        }

        /// <summary>
        /// 应用系统的版本
        /// </summary>
        public virtual string GetDinnerEdition()
        {
            return "";
        }
        /// <summary>
        /// 服务器当前时间
        /// </summary>
        public virtual DateTime GetToday()
        {
            // Returns the local machine clock; an override can supply another source.
            return DateTime.Now;
        }

        /// <summary>
        /// 获取对象的显示格式
        /// </summary>
        /// <param name="vsObjectSite">对象的植入点</param>
        /// <param name="vsId">单号（返回值）</param>
        /// <param name="vsFormat">显示格式（返回值）</param>
        /// <param name="vsOperatorId">最后修改人（返回值）</param>
        /// <returns>是否成功</returns>
        public bool GetDisplayFormat(string vsObjectSite, ref string vsId, ref string vsFormat, ref string vsOperatorId)
        {
            // Receives the remark written back by the fuller overload and is discarded after the
            // call.
            string lsRemark = "";
            // vbDesign is passed as false for this shorter overload.
            return GetDisplayFormat(vsObjectSite, ref vsId, ref vsFormat, ref vsOperatorId, ref lsRemark, false);
        }
        public virtual bool GetDisplayFormat(string vsObjectSite, ref string vsId, ref string vsFormat, ref string vsOperatorId, ref string vsRemark, bool vbDesign)
        {
            return false;
        }

        /// <summary>
        /// 保存对象的显示格式
        /// </summary>
        /// <param name="vsObjectSite">对象的植入点</param>
        /// <param name="vsId">单号</param>
        /// <param name="vsFormat">显示格式</param>
        /// <returns>是否成功</returns>
        public virtual bool SaveDisplayFormat(string vsObjectSite, ref string vsId, string vsFormat, string vsOperatorId, string vsRemark)
        {
            return false;
        }
        public virtual string GetExistsFormat(string sDgvSite)
        {
            return "";
        }
        /// <summary>
        /// The base version returns null, not an empty DataSet.
        /// </summary>
        public virtual DataSet GetDataSetBySql(string sql)
        {
            return null;
        }

        #region 取得应用系统中配置信息，如：数据源
        /// <summary>
        /// 取得应用系统中配置信息，如：数据源
        /// </summary>
        /// <returns>返回配置信息文本</returns>
        public virtual string GetDinnerInfo()
        {
            // Returns a non-negative random integer as text, from 0 up to but not including
            // int.MaxValue.
            return (new Random()).Next().ToString();
        }
        #endregion
        /// <summary>
        /// Set after the first successful load; it is protected, so a subclass can clear it to make
        /// GetPlaySound load again.
        /// </summary>
        protected bool ibGetPlaySound = false;
        private bool ibPlaySound = false;
        public bool PlaySound
        {
            get { return ibPlaySound; }
            set { ibPlaySound = value; }
        }
        private string isSoundMouseEnter = "";
        public string SoundMouseEnter
        {
            get { return isSoundMouseEnter; }
            set { isSoundMouseEnter = value; }
        }
        private string isSoundMouseDown = "";
        public string SoundMouseDown
        {
            get { return isSoundMouseDown; }
            set { isSoundMouseDown = value; }
        }
        public void GetPlaySound()
        {
            // Returns at once after a successful load, so PlaySoundGet is called only until it
            // first reports success.
            if (ibGetPlaySound) return;
            bool lb_PlaySoundCheck = false;
            string ls_SoundMouseEnter = "";
            string ls_SoundMouseDown = "";
            // The properties change only when PlaySoundGet returns true; on false they keep their
            // previous values and the next call tries again. With the base PlaySoundGet, which
            // always returns false, PlaySound stays false and both sound names stay empty.
            if (PlaySoundGet(ref lb_PlaySoundCheck, ref ls_SoundMouseEnter, ref ls_SoundMouseDown))
            {
                ibGetPlaySound = true;
                PlaySound = lb_PlaySoundCheck;
                SoundMouseDown = ls_SoundMouseDown;
                SoundMouseEnter = ls_SoundMouseEnter;
            }
        }
        /// <summary>
        /// The base version reports failure and leaves the ref values untouched.
        /// </summary>
        public virtual bool PlaySoundGet(ref bool vbPlaySound, ref string vsSoundMouseEnter, ref string vsSoundMouseDown)
        {
            return false;
        }
        /// <summary>
        /// Does not update the cached PlaySound, SoundMouseEnter or SoundMouseDown properties; the
        /// base version stores nothing and returns false.
        /// </summary>
        public virtual bool PlaySoundSet(bool vbPlaySound, string vsSoundMouseEnter, string vsSoundMouseDown)
        {
            return false;
        }

        /// <summary>
        /// The base version records nothing.
        /// </summary>
        public virtual void AddFuncHistory(string vsOpr, string vsMenuText, string vsRightId, string vsFuncName)
        {

        }
        public virtual string[] GetFuncHistoryList()
        {
            // Returns null rather than an empty array, so callers of the base version must handle
            // null.
            return null;
        }
    }
}

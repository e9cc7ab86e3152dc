using System.Windows.Forms; 
using GALDADEX.Pub;

namespace GALDADEX.Service.Pub
{
    /// <summary>
    /// Service-side provider whose members record nothing and let every check pass.
    /// </summary>
    internal sealed  class AppData : GALDADEX.Pub.AppDataProvider
    {
        /// <summary>
        /// 增加功能使用历史记录
        /// </summary>
        /// <param name="vsOperatorID">操作员</param>
        /// <param name="vsMenuText">菜单/按钮名称</param>
        /// <param name="vsMenuTag">菜单/按钮的管理代码</param>
        /// <param name="vsFormID">表单管理代码</param>
        /// <returns></returns>
        public override void AddFuncHistory(string vsOpr, string vsMenuText, string vsRightId, string vsFuncName)
        {
            // Nothing is stored, so calls here have no effect.
            return;
        }
        /// <summary>
        /// 检查系统用户 
        /// </summary>
        /// <param name="vsUserId">用户号</param>
        /// <param name="vsPassword">密码(未加密)</param>
        /// <param name="vsOperatorName">操作员姓名</param>
        /// <param name="vsOperatorSign">操作员标识在医院指系房间号</param> 
        /// <returns></returns>
        public override bool CheckLogin(string vsOperatorId, string vsPassword, ref string vsOperatorName, ref string vsOperatorSign)
        {
            // Every id and password is accepted; vsOperatorName and vsOperatorSign keep whatever
            // the caller passed in.
            return true;
        }

        /// <summary>
        /// 检查权限(字段值可空)
        /// </summary>
        /// <param name="vsOperatorId">操作员号</param>
        /// <param name="vsRightId">权限代码/菜单代码/按钮名称</param>
        /// <param name="vbShowNoRight">如果没有权限,是否显示提示</param>
        /// <returns></returns>
        public override bool CheckRight(string vsOperatorId, string vsRightId, bool vbShowNoRight)
        {
            // Every right passes, so vbShowNoRight never causes a prompt.
            return true;
        }


        public override bool FuncLogoff(string vsSysLogId)
        {
            return true;
        }

        /// <summary>
        /// vsSysLogId is not assigned, so a later FuncLogoff receives whatever value the caller
        /// already held.
        /// </summary>
        public override bool FuncLogon(string vsOperatorId, string vsRightId, ref string vsSysLogId)
        { 
            return true;
        }
        /// <summary>
        /// 取得显示格式
        /// </summary> 
        /// <param name="vsObjectSite">表单名/用户控件名+"."+数据来源控件名</param>
        /// <param name="vsId">显示格式主键Id</param>
        /// <param name="vsFormat">显示格式</param>
        /// <param name="vsOperatorId">操作员ID</param>
        /// <param name="vsRemark">备注</param>
        /// <param name="vbDesign">是否为定制状态</param>
        /// <returns>是否取得显示格式,false:没有显示格式,或者执行失败</returns>
        public override bool GetDisplayFormat(string vsObjectSite, ref string vsId, ref string vsFormat, ref string vsOperatorId, ref string vsRemark, bool vbDesign)
        {
            // Always false, which under the contract above means no stored format; the ref outputs
            // are left unchanged.
            return false;
        }
        /// <summary>
        /// 取得显示格式
        /// </summary> 
        public override string GetExistsFormat(string sDgvSite)
        {
            // Returns an empty string, not null.
            return "";
        }
    } 
}

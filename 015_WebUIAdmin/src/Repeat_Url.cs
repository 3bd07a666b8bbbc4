/*
 * Records page addresses per column, address type and template module, and reports when an address
 * is already recorded. SetTemList resolves a domain and strips it from the address. It then asks
 * the template list code for each module's address and passes each non-empty result to Update.
 * Update writes the record by trying an update and then an insert, or deletes it when the address
 * is empty. IsExist reads the store by column ID and address and formats the first match into a
 * bracketed message string.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using Base.Fun;
using Base.Error;
using Base.IO;
using Web.Model.Admin;
using Web.Language;
using Web.UI.Admin.Tem;

namespace Web.UI.Admin
{
    public class Repeat_Url
    {
        /// <summary>
        /// 更新重复地址库
        /// </summary>
        /// <param name="repeatUrlType">地址类型</param>
        /// <param name="ClassID">栏目ID</param>
        public static void Update(Web.Model.Admin.RepeatUrlType.Type repeatUrlType, string ClassID)
        {
            // Passing an empty address makes the full overload delete the record for this type and
            // column rather than store one.
            Update(repeatUrlType, ClassID, "", "");
        }

        /// <summary>
        /// 更新重复地址库
        /// </summary>
        /// <param name="repeatUrlType">地址类型</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Url">网址</param>
        public static void Update(Web.Model.Admin.RepeatUrlType.Type repeatUrlType, string ClassID, string Url)
        {
            // Leaves the template ID empty; a non-empty Url is stored and an empty one deletes.
            Update(repeatUrlType, ClassID, Url, "");
        }

        /// <summary>
        /// 更新重复地址库
        /// </summary>
        /// <param name="repeatUrlType">地址类型</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Url">网址</param>
        /// <param name="TemID">模版ID</param>
        public static void Update(Web.Model.Admin.RepeatUrlType.Type repeatUrlType, string ClassID, string Url, string TemID)
        {
            // Any exception from building or writing the record is logged through Error.WriteError
            // and not rethrown, so callers get no sign of failure. A null Url also ends here,
            // since Url.Length throws.
            try
            {
                Web.BLL.Admin.Repeat_Url bllRepeat = new Web.BLL.Admin.Repeat_Url();
                Web.Model.Admin.Repeat_Url mRepeat = new Web.Model.Admin.Repeat_Url((int)repeatUrlType, ClassID, TemID, Url);

                if (Url.Length > 0)
                {
                    // A result of 0 from Update leads to Install, so the address is written
                    // whether or not a matching record already existed.
                    if (bllRepeat.Update(mRepeat) == 0)
                    {
                        bllRepeat.Install(mRepeat);
                    }
                }
                else
                {
                    bllRepeat.Delete(mRepeat);
                }
            }
            catch (Exception ex) { Error.WriteError(ex); }
        }

        /// <summary>
        /// 获取地址类型
        /// </summary>
        /// <param name="repeatUrlType">地址类型</param>
        private static string GetTypeName(Web.Model.Admin.RepeatUrlType.Type repeatUrlType)
        {
            // The enum value's description text is used as a key into the language table, giving
            // the displayed type name.
            string TypeName = Base.Fun.EnumHelper.GetDescriptionByEnum(repeatUrlType);

            return Language.Language.getKeyValue(TypeName);
        }

        /// <summary>
        /// 查检是否存在(返回提示信息)
        /// </summary>
        /// <param name="repeatUrlType">地址类型</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Url">网址</param>
        public static string IsExist(Web.Model.Admin.RepeatUrlType.Type repeatUrlType, string ClassID, string Url)
        {
            string Result = "";
            Web.BLL.Admin.Repeat_Url bllRepeat = new Web.BLL.Admin.Repeat_Url();
            // The lookup uses only ClassID and Url; repeatUrlType is not part of the query and
            // only names the current type in the message.
            List<Web.Model.Admin.Repeat_Url> mRepeat = bllRepeat.ReadList(ClassID, Url);

            if (mRepeat.Count > 0)
            {
                // On a match the result reads ['0','<current type><message>','',0]. The message
                // names the first match's column banner and that record's own type. With no match
                // the empty string is returned.
                Result = "['0'," +
                    "'" + GetTypeName(repeatUrlType) +
                    string.Format(Language.Language.getKeyValue("与｛{0}｝{1}相同。"), Category.GetClassBanner(mRepeat[0].ClassID), GetTypeName((Web.Model.Admin.RepeatUrlType.Type)mRepeat[0].Type)) + "'," +
                        "'',0]";
            }

            return Result;
        }

        /// <summary>
        /// 设置模块列表
        /// </summary>
        /// <param name="ListTem"></param>
        /// <param name="repeatUrlType">地址类型</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ParentID"></param>
        /// <param name="Url">网址</param>
        public static void SetTemList(string ListTem, Web.Model.Admin.RepeatUrlType.Type repeatUrlType, string ClassID, string ParentID, string Url, string DoMainID)
        {
            // Nothing is recorded when the template setting is empty or its List value is not
            // numeric.
            if (string.IsNullOrEmpty(ListTem) == false)
            {
                string TemplateType = Regxp.RegExpValue(ListTem, "List");
                if (fun.pnumeric(TemplateType))
                {
                    string NewDoMain = "";

                    if (fun.pnumeric(DoMainID)) //真实绑定域名,将获取域名
                    {
                        string DoMainID1 = DoMainID;

                        if (fun.pnumeric(DoMainID1))
                        {
                            Web.UI.Admin.WebIIS.DoMain dummyDomainIIs = new WebIIS.DoMain();
                            Web.Model.Admin.WebIIS.DoMain modelDomainiIs = dummyDomainIIs.view(DoMainID1);
                            if (modelDomainiIs != null && modelDomainiIs.DoMainName.Length > 0)
                                NewDoMain = (modelDomainiIs.IsHttps.Equals(1) ? "https://" : "http://") + modelDomainiIs.DoMainName;
                        }
                    }
                    else
                    {
                        // A non-numeric DoMainID is taken as the domain text itself.
                        NewDoMain = DoMainID;
                    }

                    if (string.IsNullOrEmpty(NewDoMain) == false)
                    {
                        // Url is passed through fun.Replace with the domain and an empty
                        // replacement before module addresses are derived from it.
                        Url = fun.Replace(Url, NewDoMain, "");
                    }
                    //初始当前模块
                    List<Web.Model.Admin.Tem.List> mLists = Web.UI.Admin.Tem.List.TemList(TemplateType);

                    //查找模块
                    string OutPutUrl = "";
                    // Each module in the template's list yields its own address from TemUrl. Empty
                    // results are skipped, and each non-empty one is written with the module's Id
                    // as the template ID, so one column can hold several records.
                    foreach (Web.Model.Admin.Tem.List model in mLists)
                    {
                        OutPutUrl = Web.UI.Admin.Tem.List.TemUrl(Url, model.FileName);
                        if (string.IsNullOrEmpty(OutPutUrl) == false)
                        {
                            Repeat_Url.Update(repeatUrlType, ClassID, OutPutUrl, model.Id);
                        }
                    }
                }
            }
        }
    }
}

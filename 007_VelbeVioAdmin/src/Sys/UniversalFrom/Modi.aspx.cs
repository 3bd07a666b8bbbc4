/*
 * Edits a form model's settings. With action "save", posted values are gathered and an optional
 * data-file path is checked on disk. Most settings are then packed into one string of "key:value;"
 * pairs, which the read branch later parses back out of the model's FileName. If the table name
 * does not clash, the model is saved; on success Model_Layout.ModiFormName and Model.FormModi are
 * called and the "flex1" grid reloads. Without "save", the stored model is loaded and the same
 * keys are unpacked into the protected fields, decoding the ones that were encoded.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI;
using Web.Model.Admin.Content;
using Web.Language;

namespace VelbeVio.Admin.Sys.UniversalFrom {
    public partial class Modi : Permissions {
        protected string action = "";
        protected string modelID = "";
        protected string modelName = "";
        protected string description = "";
        protected Web.Model.Admin.Content.Model.TypeEnum Type = Web.Model.Admin.Content.Model.TypeEnum.Form;
        protected string tableName = "";
        protected string CheckCode = "";
        protected string ip = "";
        protected string Mess = "";
        protected string filename = "";
        protected string email = "";
        protected string Mess_OK = "";
        protected string Mess_Can = "";
        protected string Code_Title = "";
        protected string Code_ReLoad = "";
        protected string Mess_OKIng="";
        protected string OkUrl = "";
        protected string Ip_Error="";
        protected string Code_Error="";
        protected void Page_Load(object sender, EventArgs e) {
            action = fun.NoCon(Request["action"]);
            modelID = fun.IsZero(Request["ID"]);
            //--保存开始
            if (string.IsNullOrEmpty(action)) {
                // Turning a null or empty action into "" lets action.Equals below run without a
                // null check.
                action = "";
            }
            if (action.Equals("save")) {
                //得到数据
                Web.Model.Admin.Content.Model model = Web.UI.Admin.Content.Model.GetInfo(modelID);
                // The table name is not posted. It is taken from the stored model, so a save keeps
                // the existing table name.
                tableName = model.TableName;
                modelName = fun.NoCon(Fetch.post("modelName"));
                description = fun.NoSql(Server.UrlDecode(Fetch.post("description")));
                CheckCode = fun.IsZero(Fetch.post("CheckCode"));
                ip = fun.IsZero(Fetch.post("ip"));
                Mess = fun.NoCon(Fetch.getpost("Mess"));
                filename = fun.NoCon(Fetch.post("filename"));
                email = fun.NoCon(Fetch.post("email"));
                Mess_OK = fun.NoCon(Fetch.getpost("Mess_OK"));
                Mess_Can = fun.NoCon(Fetch.getpost("Mess_Can"));
                Mess_OKIng = fun.NoCon(Fetch.getpost("Mess_OKIng"));
                Code_Title = fun.NoCon(Fetch.getpost("Code_Title"));
                Code_ReLoad = fun.NoCon(Fetch.getpost("Code_ReLoad"));
                Code_Error = fun.NoCon(Fetch.getpost("Code_Error"));
                Ip_Error = fun.NoCon(Fetch.getpost("Ip_Error"));
                OkUrl = fun.NoCon(Fetch.getpost("OkUrl"));
                string memuId = fun.IsZero(Fetch.getpost("memuid"));
                //将斜杆转化成“/”符号
				if(filename.Length>0){
					// Backslashes become slashes, and any run of leading slashes collapses to one.
					// For example, "\data\run.aspx" becomes "/data/run.aspx". The result must
					// exist under the site's real directory.
					filename = filename.Replace("\\", "/");
					filename = "/" + filename.TrimStart(new char[] { '/' });
					string path = Management.RealDirectory();
					if (!Base.IO.File.isexist(path + filename)) {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到数据执行文件。"));
						// Response.End stops the request here, so a missing file means nothing is
						// saved.
						Response.End();
					}
				}
                // The stored access token is read before the settings string is rebuilt. It is
                // appended as "AT:" only when it is non-empty.
                string AccessToken = Web.UI.Admin.Content.Model.GetModelAT(modelID);
                // Each setting is a one-letter key, a colon and a value ending in ";". For
                // example, CheckCode 1 and ip 0 give "C:1;P:0;". The message, code, email and URL
                // values are URL-encoded, so any ";" or ":" inside them turns into percent codes.
                // CheckCode, ip and filename are written as they are.
                Web.Model.Admin.Content.Model modelInfo = new Web.Model.Admin.Content.Model(modelID, modelName, description, tableName, Type, "" 
                    + "C:" + CheckCode + ";"
                    + "P:" + ip + ";"
                    + "M:" + HttpUtility.UrlEncode(Mess) + ";"
                    + "O:" + HttpUtility.UrlEncode(Mess_OK) + ";"
                    + "Q:" + HttpUtility.UrlEncode(Mess_Can) + ";"
                    + "Z:" + HttpUtility.UrlEncode(Mess_OKIng) + ";"
                    + "A:" + HttpUtility.UrlEncode(Code_Title) + ";"
                    + "B:" + HttpUtility.UrlEncode(Code_ReLoad) + ";"
                    + "F:" + filename + ";"
                    +"E:" + HttpUtility.UrlEncode(email) + ";"                    
                    +"U:" + HttpUtility.UrlEncode(OkUrl) + ";"         
                    +"D:"+HttpUtility.UrlEncode(Code_Error)+";"
                    +"I:" + HttpUtility.UrlEncode(Ip_Error) + ";"
                    +(AccessToken.Length>0?"AT:"+HttpUtility.UrlEncode(AccessToken)+";":"")
                    + "");
                Web.UI.Admin.Content.Model modelClass = new Web.UI.Admin.Content.Model();
                // The name-clash check comes first. On a clash Modi is never called, and the
                // table-exists message is formatted with tableName.
                if (!modelClass.IsExistTableName(modelInfo)) {
                    bool isModi = modelClass.Modi(modelInfo);
                        if (!isModi) {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));

                        } else {
                            // These follow-up calls run only after Modi returns true. They receive
                            // the model ID, the new name and the posted memuid.
                            Web.UI.Admin.Content.Model_Layout.ModiFormName(modelID);
                            Web.UI.Admin.Content.Model.FormModi(tableName, modelID, modelName, memuId);
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                            Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", modelID,true));

                        }
                }else {
                    WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：表已经存在。"), tableName));
                }
                Response.End();
                return;
            }
            //--保存结束

            //获取信息开始
            Web.Model.Admin.Content.Model modelInfos = Web.UI.Admin.Content.Model.GetInfo(modelID);
            // This branch runs for any action other than "save", using the model ID from the ID
            // parameter.
            modelName = modelInfos.ModelName;
            description = modelInfos.Description;
            // RegExpValue reads one key's value from the packed string. C, P and F are used as
            // stored, and the other keys are URL-decoded to undo the encoding applied on save.
            CheckCode = Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "C");
            ip = Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "P");
            Mess = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "M"));
            filename = Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "F");
            Mess_OK = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "O"));
            Mess_Can = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "Q"));
            Mess_OKIng = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "Z"));
            Code_Title = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "A"));
            Code_ReLoad = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "B"));
            email = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "E"));
            Code_Error = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "D"));
            Ip_Error = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "I"));
            OkUrl = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(modelInfos.FileName, "U"));
            // The prefix is removed for display. For example, "VelbeVio_Form_Contact" shows as
            // "Contact".
            tableName = modelInfos.TableName.Replace("VelbeVio_Form_", "");
            //获取信息结束

        }
    }
}

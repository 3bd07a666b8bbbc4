/*
 * Edits one content keyword by the posted id. On action "save" it validates the posted fields as
 * the add page does: Title is required, and Url is required when Type is "0". It then rejects the
 * change when IsExist reports a match and otherwise calls Modi, after which the response ends.
 * Otherwise the protected fields are filled from the stored model.
 */
using System;
using Web.UI;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.ContentKeywords
{
    public partial class Modi : Permissions
    {
        #region [ Page Load]

        /// <summary>
        /// These fields hold the form values: the posted values during a save, the stored values
        /// otherwise.
        /// </summary>
        protected string Id = "";
        protected string Title = "";
        protected string ReplaceCount = "";
        protected string Type = "";
        protected string Url = "";
        protected string Target = "";
        protected string IsSys = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            Id = Fetch.getpost("id");
            if (fun.pnumeric(Id))
            {
                Web.UI.Admin.System.ContentKeyword contentKeyword = new Web.UI.Admin.System.ContentKeyword();
                Web.Model.Admin.System.ContentKeyword model = contentKeyword.View(Id);
                if (model != null)
                {
                    if (action.Equals("save"))
                    {
                        Title = Fetch.getpost("Title");
                        // ReplaceCount and Type go through fun.IsZero before int.Parse, while
                        // Target is parsed exactly as posted.
                        ReplaceCount = fun.IsZero(Fetch.getpost("ReplaceCount"));
                        Type = fun.IsZero(Fetch.getpost("Type"));
                        Url = Fetch.getpost("Url");
                        Target = Fetch.getpost("Target");

                        if (string.IsNullOrEmpty(Title))
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：关键字必须填写。"));
                        }
                        else if (Type.Equals("0") && string.IsNullOrEmpty(Url))
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：链接地址必须填写。"));
                        }
                        else
                        {
                            // Posted values are written onto the loaded model, so its ID and other
                            // stored fields go with it into IsExist and Modi.
                            model.Title = Title;
                            model.ReplaceCount = int.Parse(ReplaceCount);
                            model.Type = int.Parse(Type);
                            model.Url = Url;
                            model.Target = int.Parse(Target);
                            // IsExist receives the edited model by ref; a true result is reported
                            // as a duplicate and Modi is skipped.
                            if (!contentKeyword.IsExist(ref model))
                            {
                                if (contentKeyword.Modi(model))
                                {
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：存在相同项。"));
                            }
                            // The grid reload follows any of the three alerts in this branch, but
                            // not a validation error.
                            Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
                        }
                        Response.End();
                    }
                    else
                    {
                        Title = model.Title;
                        ReplaceCount = model.ReplaceCount.ToString();
                        Type = model.Type.ToString();
                        Url = model.Url;
                        Target = model.Target.ToString();
                        // IsSys is only filled here, so it stays empty on a save request.
                        IsSys = model.IsSys.ToString();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }

        #endregion
    }
}

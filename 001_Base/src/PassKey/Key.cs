/*
 * Decides whether the application may run, and builds status markup for a settings page, both from
 * the key string that GetVelbeVioKey returns. ContinuePage accepts in any of four cases: an
 * application flag already read as "true", the key "free version", a key containing either host
 * key from fun, or a key that 3DES-decrypts with the host IP's digits to a date that Time.TimeBad
 * accepts. A host-key match is cached in the application flag. ViewVelbeVioKey maps the same key
 * to free, remaining-time, expired, licensed, wrong-key or no-key markup, and falls back to
 * ContinuePage for keys that are not in the encrypted form.
 */
using System;
using System.Linq;
using Base.Fun;


namespace Base.PassKey
{
    public class Key
    {
        // Methods
        public static bool ContinuePage()
        {
            // Stays false unless one branch accepts. Any exception while decrypting or parsing is
            // swallowed and leaves it false.
            bool flag = false;
            string VelbeVio_RunKey = "";
            string s = "";
            VelbeVio_RunKey =Base.Fun.Application.GetApplication("VelbeVio_RunKey");
            if (VelbeVio_RunKey.Equals("true", StringComparison.CurrentCultureIgnoreCase))
            {
                flag = true;
            }
            else
            {
                string re = Base.PassKey.Key.GetVelbeVioKey();
                if (re.Length > 0)
                {
                    if (re.Equals("free version", StringComparison.CurrentCultureIgnoreCase))
                    {
                        flag = true;
                    }
                    else
                    {
                        // The variable is reused to hold the current host key. Both host-key forms
                        // are accepted as substrings of the stored key.
                        VelbeVio_RunKey = fun.GetHostKey();
                        s = fun.NewGetHostKey();

                        if (re.Contains(VelbeVio_RunKey) || re.Contains(s))
                        {
                            flag = true;
                            // Caches success so later calls return at the first check without
                            // recomputing host keys.
                            Base.Fun.Application.AddApplication("VelbeVio_RunKey", "true");
                        }
                        else
                        {
                            try
                            {
                                if (re.Length > 29)
                                {
                                    re = Encrypt.Decrypt3DES(re, fun.GetHostIp().Replace(".", ""));
                                    if (fun.IsDate(re))
                                    {
                                        // Acceptance depends only on Time.TimeBad returning true
                                        // for now and the decrypted date.
                                        if (Base.Time.Time.TimeBad(DateTime.Now, DateTime.Parse(re)))
                                        {
                                            flag = true;
                                        }
                                    }
                                }

                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
            }
            return flag;
        }

        public static string GetVelbeVioKey()
        {
            return fun.getapp("VelbeVio_RunKey");
        }
        /// <summary>
        /// The encrypted form here is longer than 29 characters and contains no "-". A decryption
        /// failure yields the expired text, which fails IsDate and is shown with the modify link.
        /// </summary>
        public static string ViewVelbeVioKey()
        {
            string VelbeVio_RunKey = GetVelbeVioKey();
            try
            {
                if (VelbeVio_RunKey.Length > 0)
                {
                    if (VelbeVio_RunKey.Equals("free version", StringComparison.CurrentCultureIgnoreCase))
                    {
                        VelbeVio_RunKey = "非商业免费版&nbsp;&nbsp;<a href=\"#\" onclick=\"GridModiy('1', 'System/SiteInfo/Lists.aspx','添加授权密钥', 'System/SiteInfo/Lists.aspx?action=save', 400, 85, 'WebInfoKeyName');return false;\">添加授权密钥</a>";
                    }
                    else if (VelbeVio_RunKey.Length > 29 && !VelbeVio_RunKey.Contains("-"))
                    {
                        string dd = "";
                        try
                        {
                            dd = Encrypt.Decrypt3DES(VelbeVio_RunKey, fun.GetHostIp().Replace(".", ""));
                        }
                        catch (Exception)
                        {
                            dd = "<font color=\"red\">已到期</font>";
                        }
                        if (fun.IsDate(dd))
                        {
                            int bb;
                            DateTime cc = DateTime.Now;

                            // A positive day count shows the days left. A count of 0 falls back to
                            // an hour count, shown if positive. Anything else shows expired.
                            bb = Base.Time.Time.TimeBad(cc.ToString(), dd, "天");
                            if (bb > 0)
                            {
                                dd = "剩余：<font color=\"blue\">" + bb + "</font>天";
                            }
                            else
                            {
                                if (bb == 0)
                                {
                                    int aa = Base.Time.Time.TimeBad(DateTime.Now.ToString(), dd, "时");
                                    if (aa > 0)
                                    {
                                        dd = "剩余：<font color=\"blue\">" + aa + "</font>小时";
                                    }
                                    else
                                    {
                                        dd = "<font color=\"red\">已到期</font>";
                                    }
                                }
                                else
                                {
                                    dd = "<font color=\"red\">已到期</font>";
                                }
                            }
                        }
                        VelbeVio_RunKey = dd + "&nbsp;&nbsp;<a href=\"#\" onclick=\"GridModiy('1', 'System/SiteInfo/Lists.aspx','修改密钥', 'System/SiteInfo/Lists.aspx?action=save', 400, 85, 'WebInfoKeyName');return false;\">修改密钥</a>";
                    }
                    else
                    {
                        // Keys that are shorter or contain "-" are judged by ContinuePage, which
                        // may also set the cached flag.
                        if (!ContinuePage())
                        {
                            VelbeVio_RunKey = "密钥错误&nbsp;&nbsp;<a href=\"#\" onclick=\"GridModiy('1', 'System/SiteInfo/Lists.aspx','修改密钥', 'System/SiteInfo/Lists.aspx?action=save', 400, 85, 'WebInfoKeyName');return false;\">修改密钥</a>";
                        }
                        else
                        {
                            VelbeVio_RunKey = "已商业授权";
                        }
                    }
                }
                else
                {
                    VelbeVio_RunKey = "没有密钥&nbsp;&nbsp;<a href=\"#\" onclick=\"GridModiy('1', 'System/SiteInfo/Lists.aspx','添加授权密钥', 'System/SiteInfo/Lists.aspx?action=save', 400, 85, 'WebInfoKeyName');return false;\">添加授权密钥</a>";
                }
            }
            catch (Exception)
            {
            }
            // If an exception reaches the outer catch, the variable keeps whatever it held at that
            // point, possibly the raw key.
            return VelbeVio_RunKey;
        }
    }


}

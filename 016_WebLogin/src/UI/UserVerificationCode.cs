/*
 * Wraps DAL.UserVerificationCode to store and look up verification codes keyed by type, login flag
 * and target. Add stores a code with an expiry timeNum minutes ahead. select returns the stored
 * code only while the record and the time check pass. selectOnCount counts the records that
 * selectList0nDay finds for a type and target at the current time.
 */
using System;
using System.Collections.Generic;

namespace WebLogin.UI
{
    public class UserVerificationCode
    {
        public static string select(string type, bool isLogin, string target)
        {
            string result = "";
            DAL.UserVerificationCode userVerificationCode = new DAL.UserVerificationCode();
            Model.UserVerificationCode userVerificationCodeModel = userVerificationCode.select(type, isLogin?"1":"0",target);
            // The code is returned only when the record id passes fun.pnumeric and
            // Time.TimeBad(now, lastTime) holds, where lastTime is the expiry written by Add.
            // Otherwise the result is an empty string.
            if (Base.Fun.fun.pnumeric(userVerificationCodeModel.id) &&
                Base.Time.Time.TimeBad(DateTime.Now, userVerificationCodeModel.lastTime)) {
                result = userVerificationCodeModel.code;
            }

            return result;
        }
        public static bool Add(string type, bool isLogin, string target, string code, int timeNum) {

            DAL.UserVerificationCode userVerificationCode = new DAL.UserVerificationCode();
            Model.UserVerificationCode userVerificationCodeModel = new Model.UserVerificationCode();
            userVerificationCodeModel.code = code;
            userVerificationCodeModel.createTime = DateTime.Now;
            userVerificationCodeModel.isLogin = isLogin ? 1 : 0;
            // For example, timeNum 5 at 10:00 gives a lastTime of 10:05.
            userVerificationCodeModel.lastTime = DateTime.Now.AddMinutes((double)timeNum);
            userVerificationCodeModel.target = target;
            // int.Parse throws if type is not an integer string.
            userVerificationCodeModel.type = int.Parse(type);
            userVerificationCodeModel.id = userVerificationCode.insert(userVerificationCodeModel);
            // Success is judged only by whether insert returned an ID that fun.pnumeric accepts.
            if (Base.Fun.fun.pnumeric(userVerificationCodeModel.id))
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        public static int selectOnCount(string type, string target) {
            DAL.UserVerificationCode userVerificationCode = new DAL.UserVerificationCode();
            List<Model.UserVerificationCode> userVerificationCodeModel = userVerificationCode.selectList0nDay(type, target, DateTime.Now);
            return userVerificationCodeModel.Count;
        }

    }
}

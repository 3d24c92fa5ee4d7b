/*
 * Plain data holders for a login reply: a success flag, code and error text wrapped around a
 * payload of user details, plus a separate shape that carries only a list of numbered error
 * messages.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Callisto.Controls;

namespace Vine
{
    public class LoginData
    {
        public string username { get; set; }
        public string edition { get; set; }
        public long userId { get; set; }
        public string key { get; set; }
    }

    public class LoginClass
    {
        public string code { get; set; }
        public LoginData data { get; set; }
        public bool success { get; set; }
        public string error { get; set; }
    }
    public class TwitterLoginError
    {
        public int code { get; set; }
        public string message { get; set; }
    }

    public class TwitterLoginRootObject
    {
        public List<TwitterLoginError> errors { get; set; }
    }


}

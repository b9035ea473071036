/*
 * Carries a success flag and a message. Both constructors are private, so instances come only from
 * the Success and Fail factories. ToString renders the object as JSON, so handlers can write it
 * straight to the response.
 */
using System.Web;

namespace MESWebSite.CommonClass
{
    public class ResponseResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        private ResponseResult() { }
        private ResponseResult(bool isSuccess, string message)
        {
            IsSuccess = isSuccess;
            Message = message;
        }

        public static ResponseResult Success()
        {
            // A success without a message carries an empty string, not null.
            return Success("");
        }
        public static ResponseResult Success(string message)
        {
            return new ResponseResult(true, message);
        }

        public static ResponseResult Fail(string message)
        {
            return new ResponseResult(false, message);
        }

        public override string ToString()
        {
            return JSONHelper.ObjectToJSON(this);
        }
    }
}

using System.Collections.Generic;

namespace Vine.Web
{
    /// <summary>
    /// The result of a service call: whether it failed and, when it did not, the answer.
    /// </summary>
    public class ApiResult<T>
    {
        public bool HasError { get; set; }

        public ApiModel<T> Model { get; set; }
    }

    /// <summary>
    /// The data of the service's answer.
    /// </summary>
    public class ApiModel<T>
    {
        public List<T> Data { get; set; }
    }
}

using System;
using Microsoft.AspNetCore.Mvc;

namespace Portal.Shared.Web.Controllers
{
    public abstract class BaseController : Controller
    {
        /// <summary>
        /// Gets the base url
        /// </summary>
        public string BaseUrl
        {
            get
            {
                try
                {
                    // Returns null on any exception, including when no request is present.
                    return $"{Request.Scheme}://{Request.Host}{Request.PathBase.ToString().TrimEnd('/')}/";
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        #region Authentication

        /// <summary>
        /// Checks to see if the user is authenticated
        /// </summary>
        /// <returns></returns>
        protected internal bool IsAuthenticated()
        {
            return User.Identity.IsAuthenticated;
        }

        #endregion
    }
}

/*
 * Captcha impediment with a readable image address and a write-only solution.
 */
using System;

namespace PluginsManager
{
  using Wishlist;

  public interface ICaptchaImpediment : IManagedImpediment, IDisposable
  {
    string captchaUri
    {
        get;
    }

    string solution
    {
        set;
    }

  }
}

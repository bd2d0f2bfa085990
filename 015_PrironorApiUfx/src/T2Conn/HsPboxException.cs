/*
 * Exception that carries an error number string alongside its message and can wrap an inner
 * exception.
 */
using System;
namespace Prironor.Api.Ufx.T2Conn
{
  [Serializable]
  public class HsPboxException : Exception
  {
    public string ErrorNo { get; set; }

    public HsPboxException()
    {
    }

    public HsPboxException(string errorNo, string message)
      : base(message)
    {
      ErrorNo = errorNo;
    }

    public HsPboxException(string errorNo, string message, Exception innerException)
      : base(message, innerException)
    {
      ErrorNo = errorNo;
    }

    /// <summary>
    /// Leaves ErrorNo null, and a call with one string argument after the format binds to the
    /// (errorNo, message) constructor instead.
    /// </summary>
    public HsPboxException(string format, params object[] args)
      : base(string.Format(format, args))
    {
    }
  }
}

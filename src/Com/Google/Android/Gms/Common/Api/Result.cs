/*
 * Declares the contract for an operation result that reports a Status.
 */
namespace Com.Google.Android.Gms.Common.Api
{
  public interface Result
  {
    Status getStatus();
  }
}

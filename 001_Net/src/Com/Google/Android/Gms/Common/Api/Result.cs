/*
 * Binding of the Google Play services Result interface, exposing only getStatus.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }
}

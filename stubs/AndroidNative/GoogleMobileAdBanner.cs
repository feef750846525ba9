// Stand-in for the Android Native plugin's GoogleMobileAdBanner; the game only declares a field of it.
public class GoogleMobileAdBanner
{
}

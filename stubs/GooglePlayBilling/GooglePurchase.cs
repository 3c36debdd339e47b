// Stand-in for the Google Play billing plug-in's GooglePurchase: an empty type, only named by an
// event handler's signature; the billing service is not rebuilt.
public class GooglePurchase
{
}

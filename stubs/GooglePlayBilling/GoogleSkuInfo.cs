// Stand-in for the Google Play billing plug-in's GoogleSkuInfo: an empty type, only named by an
// event handler's signature; the billing service is not rebuilt.
public class GoogleSkuInfo
{
}

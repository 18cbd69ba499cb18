/// <summary>
/// Single callback that receives the VMAXPlugin, a VmaxNativeAd and the raw response string to
/// parse.
/// </summary>
public interface IResponseParser
{
	void OnResponseParse(VMAXPlugin adref, VmaxNativeAd nativeAd, string response);
	
}

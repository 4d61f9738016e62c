/// <summary>
/// The loading screen laid out for landscape (VR); LandLeftLoadingUI.Instance is LoadingUI's.
/// </summary>
public class LandLeftLoadingUI : LoadingUI {
}

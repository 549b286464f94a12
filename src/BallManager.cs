/// <summary>
/// Ball catalogue; adds nothing to SkinManagerBase&lt;BallData&gt;.
/// </summary>
public class BallManager : SkinManagerBase<BallData>
{
}

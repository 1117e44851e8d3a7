/// <summary>
/// Closes itself through BackPressed, then opens the gold charge layer with 1 in its first integer
/// field.
/// </summary>
public class NotEnoughGoldPopup : Layer
{
    public void GoGoldChargePage()
    {
        Singleton<LayerManager>.Instance.BackPressed();
        Singleton<LayerManager>.Instance.UseLayer(LayerType.GOLD_CHARGE, new DataStruct(1, 0, string.Empty, string.Empty));
    }
}

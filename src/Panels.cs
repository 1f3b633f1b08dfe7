/// <summary>
/// Panels that supply only their prefab names; all behaviour comes from PanelLogic.
/// </summary>
public class MainPanel : PanelLogic
{
    public MainPanel() : base("MainPanel")
    {
    }
}

public class SettlementPanel : PanelLogic
{
    public SettlementPanel() : base("SettlementPanel")
    {
    }
}

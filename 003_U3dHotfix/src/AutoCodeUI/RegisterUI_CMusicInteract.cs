using UI00;

namespace AutoCodeUI
{
    /// <summary>
    /// The UIBase panels of CMusicInteract, each under its full type name and its short name, as in
    /// RegisterUI_U3dFixMain; UIManage.Open("IGSettlementPanel", ...) opens by the short name.
    /// </summary>
    public class RegisterUI_CMusicInteract
    {
        public static void RegisterUIType()
        {
            UIManage.RegisterUI(new UIRegisterData("U3dHotfix.IGames.IGPlayer", new string[] { "U3dHotfix.IGames.IGPlayer", "IGPlayer" }, () => new U3dHotfix.IGames.IGPlayer()));
            UIManage.RegisterUI(new UIRegisterData("U3dHotfix.IGames.IGSettlementPanel", new string[] { "U3dHotfix.IGames.IGSettlementPanel", "IGSettlementPanel" }, () => new U3dHotfix.IGames.IGSettlementPanel()));
        }
    }
}

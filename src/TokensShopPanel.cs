/*
 * Supplies the token shop's tiers to the shared tier shop base in this fixed order, starting with
 * the video reward. It also tags the panel with the Tokens shop type and its panel ID.
 */
using System.Collections.Generic;

public class TokensShopPanel : AbstractTierShopPanel {
    protected override IList<string> ItemsOrdered {
        get {
            return new List<string>() {   
                "VideoTokenReward",
                "TokensHandful",        
                "TokensDuplicator",     
                "TokensPiggy",          
                "TokensBox",            
                "TokensSafe"            
            };
        }
    }
    public override ShopPanel.Type PanelType {
        get {
            return ShopPanel.Type.Tokens;
        }
    }

    public override string PanelID {
        get {
            return "TokensPanel";
        }
    }
}

/*
 * Supplies label content for shop items: cost providers return a price either as translated text
 * or as a token unlock cost, and reward providers return a translated description or a token
 * worth. Each provider keeps only its resource ID and builds a new ShopLabelData on every property
 * read, so values follow current translations and resource data. The factories create providers
 * per resource ID, and the token reward factory sends the "TokensDuplicator" ID to a separate
 * provider.
 */
using Brimenex.Core;
using Brimenex.Resources;
using ValleRia.AppStores;
using ValleRia.Core;
using System;
using System.Collections.Generic;

public class TextCostProvider : ICostProvider
{
    private string m_resourceID;

    public TextCostProvider(string _resourceID)
    {
        m_resourceID = _resourceID;
    }

    public ShopLabelData Cost
    {
        get
        {
            // Uses the item description key as cost text, e.g. ID "shield" reads
            // "store_descr_shield".
            string key = "store_descr_" + m_resourceID;
            string text = TextManager.Translate(key);

            return new ShopLabelData()
            {
                IsTokenLabel = false,
                Text = text
            };
        }
    }
}

public class TokenCostProvider : ICostProvider
{
    private string m_resourceID;
    private IDictionary<string, Product> m_products;

    public TokenCostProvider(string _resourceID, IDictionary<string, Product> _products)
    {
        m_resourceID = _resourceID;
        m_products = _products;
    }

    public ShopLabelData Cost
    {
        get
        {
            return GetCost();
        }
    }

    private ShopLabelData GetCost()
    {
        string text;

        // The cost comes from the unlock-cost helper, and IsTokenLabel true sends ShopItem down
        // the unlockable-price path.
        int cost = ZENLALIA.ZENLALIALumHelper.Instance.GetUnlockCost(m_resourceID);
        text = cost.ToString();
      
        return new ShopLabelData()
        {
            IsTokenLabel = true,
            Text = text
        };
    }
}

public class TokenCostProviderFactory : ICostProviderFactory
{
    /// <summary>
    /// The product dictionary is passed on to the provider unchanged.
    /// </summary>
    public ICostProvider Create(string _resourceID, IDictionary<string, Product> _products)
    {
        return new TokenCostProvider(_resourceID, _products);
    }
}

public class TextRewardLabelProvider : IRewardLabelProvider
{
    private string m_resourceID;

    public TextRewardLabelProvider(string _resourceID)
    {
        m_resourceID = _resourceID;
    }

    public ShopLabelData RewardLabel
    {
        get
        {
            string text = GetRewardText();
            
            return new ShopLabelData
            {
                IsTokenLabel = false,
                Text = text
            };
        }
    }

    // store_descr_ -> item descriptions
    // descr_ -> time and general descriptions
    private string GetRewardText()
    {
        string key = "store_descr_" + m_resourceID;
        string text = TextManager.Translate(key);

        // When the translation equals the "ErrorTranslating" marker, the plain "descr_" key is
        // tried; its result is returned even if that translation fails as well.
        if (text.Equals("ErrorTranslating"))
        {
            key = "descr_" + m_resourceID;
            return TextManager.Translate(key);
        }

        return text;
    }
}

public class TextRewardLabelProviderFactory : IRewardLabelProviderFactory
{
    public IRewardLabelProvider Create(string _resourceID)
    {
        return new TextRewardLabelProvider(_resourceID);
    }
}

public class TokenRewardLabelProvider : IRewardLabelProvider
{
    private string m_resourceID;

    public TokenRewardLabelProvider(string _resourceID)
    {
        m_resourceID = _resourceID;
    }

    public ShopLabelData RewardLabel
    {
        get
        {
            int worth = GetWorth();

            return new ShopLabelData
            {
                IsTokenLabel = true,
                Text = worth.ToString()
            };
        }
    }

    private int GetWorth()
    {
        // An unknown resource ID gives a worth of 0, shown as "0".
        GameResource luminusGameResource = Luminus.Instance.GetResource(m_resourceID);
        if (luminusGameResource != null)
        {
            var resource = new Brimenex.Content.Core.FriendlyGameResource(luminusGameResource);
            // Only the "tokens" entry of the resource's virtual worth counts toward the label.
            return resource.VirtualWorth.GetResourceCount("tokens");
        }

        return 0;
    }
}

public class TokenRewardLabelProviderFactory : IRewardLabelProviderFactory
{
    public IRewardLabelProvider Create(string _resourceID)
    {
        // Only "TokensDuplicator" gets a special provider; every other ID falls through to
        // TokenRewardLabelProvider.
        switch (_resourceID)
        {
            case "TokensDuplicator":
                return new DuplicatorRewardLabelProvider(_resourceID);
        }

        return new TokenRewardLabelProvider(_resourceID);
    }
}

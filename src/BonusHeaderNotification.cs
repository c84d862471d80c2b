/*
 * Fills a header notification from bonus parameters, plays the award sound, starts the slide-in
 * animation and raises the queued-notification events. Show raises QueuedNotificationShown right
 * after the animation starts. The animation's completion callback raises
 * QueuedNotificationRemoved, which the queue manager uses to destroy this object and move on.
 */
using System;
using UnityEngine;
using ZENLALIA;
using ValleRia.Application;
using System.Collections.Generic;
/// <summary>
/// Script to display a bonus object.
/// </summary>
public class BonusHeaderNotification : AbstractQueuedNotification
{
    public void Show(string _gameID, BonusParams _params)
    {
        UpdateTitle(_params);
        UpdateIcon(_gameID, _params);
        UpdateDescription(_params);

        SoundManager.instance.PlaySoundOnce("SND_ID_ACHIEVEMENT_AWARD");

        HeaderNotificationUtils.ShowNotification(gameObject.transform, OnAnimComplete);

        DispatchEvent(new QueuedNotificationShown(this));
    }

    private void OnAnimComplete()
    {
        DispatchEvent(new QueuedNotificationRemoved(this));
    }

    private void UpdateTitle(BonusParams _params)
    {
        string title = null;
        // Only FullStar and Custom set a title; any other bonus type writes null to the label.
        // Custom rewards are read as ComboBonus so the combo length can be filled into the
        // translated format.
        switch (_params.Type)
        {
            case BonusType.FullStar:
            {
                title = TextManager.Translate("bonusNotificationStar");
            }   break;
            case BonusType.Custom:
            {
                ComboBonus comboReward = _params.Reward as ComboBonus;

                title = string.Format(TextManager.Translate("bonusNotificationCombo"), comboReward.ComboLength);
            }   break;
        }

        TitleLabel.text = title;
    }

    private void UpdateIcon(string _gameID, BonusParams _params)
    {
        string iconSpriteName = null;

        switch (_params.Type)
        {
            case BonusType.FullStar:
            {
                iconSpriteName = string.Format("star_{0}_small", GetCurrentStarType(_gameID));
            }   break;
            case BonusType.Custom:
            {
                iconSpriteName = "bonus_score";
            }   break;
        }

        // Other bonus types leave whatever sprite the object already shows.
        if (iconSpriteName != null)
        {
            IconSprite.spriteName = iconSpriteName;
        }
    }

    private void UpdateDescription(BonusParams _params)
    {
        List<string> bonusNotification = new List<string>();
        if (_params.Reward.TimeBonus > TimeSpan.Zero)
        {
            // Seconds are truncated, so a 12.8 second bonus shows as 12.
            bonusNotification.Add(string.Format(TextManager.Translate("bonus_notification_time"), (int)_params.Reward.TimeBonus.TotalSeconds));
        }

        if (_params.Reward.ScoreBonus > 0)
        {
            bonusNotification.Add(string.Format(TextManager.Translate("bonus_notification_score"), _params.Reward.ScoreBonus));
        }

        // With both bonuses, for example 12 seconds and 500 points, the two texts are joined with
        // a comma; with neither, the label becomes empty.
        DescrLabel.text = string.Join(", ", bonusNotification.ToArray());
    }

    private string GetCurrentStarType(string _gameID)
    {
        // The star sprite tier follows the player's current skill rank for this minigame, as
        // reported by the progress stats service.
        SkillRank currentRank = ServicesByType.GetService<IProgressStatsProvider>().GetMinigameSkillRank(_gameID);
        return SkillRankUtils.GetSkillRankStarTypeName(currentRank);
    }
}

/*
 * Decides which beta-survey panel to show from total play time read from a metrics singleton, and
 * stores in persistent storage whether the survey was accepted. GetShowAppropriateBetaPanel
 * compares the rounded total minutes against a 20-minute threshold. Below it, a notification panel
 * shows minutes played and minutes left. At or above it, a confirmation panel offers now or later.
 * Accepting logs analytics, sets the completion flag, then opens the survey URL taken from
 * configuration.
 */
using System;
using ValleRia.Actions;
using ZENLALIA.Flow;

public static class BetaHelper
{
    /// <summary>
    /// Threshold in whole minutes, shared by the eligibility check and the remaining-time
    /// countdown.
    /// </summary>
    private const int MIN_MINUTES_FOR_SURVEY = 20;

    public const string kBeta1SurveyTakeNowAccepted = "beta1_survey_taken_now_accepted";



    public static IAction GetShowAppropriateBetaPanel()
    {
        if (UserHasPlayedEnough)
        {
            return GetReadyToTakeSurvey();
        }
        else
        {
            return GetNeedToPlayMore();
        }
    }

    private static IAction GetNeedToPlayMore()
    {
        // Only reached when the rounded total is below 20, so the total is under 19.5 minutes and
        // at least 1 minute is shown; for example, 12.6 minutes played leaves 7.4, shown as 7.
        var message = string.Format(
            TextManager.Translate("msgBetaSurveyNeedToPlayMore"),
            Math.Round(RemainingTime.TotalMinutes)
            );

        return new ShowNotificationPanel(
            TotalDurationLemma + "\n" + message,
            TextManager.Translate("btnOK")
            );
    }

    private static IAction GetReadyToTakeSurvey()
    {
        var message = TextManager.Translate("msgBetaSurveyReadyToTakeSurvey");

        return new ShowConfirmationPanel(
            TotalDurationLemma + "\n" + message,
            TextManager.Translate("btnNow"),
            TextManager.Translate("btnLater"),
            n =>
            {
                if (n.accepted)
                {
                    ZENLALIA.ZENLALIAAnalytics.instance.BetaSurveyTakeNow();
                    // The flag is written before the URL is opened, so the survey counts as taken
                    // even if the browser never loads the page.
                    SetUserHasCompletedBeta1();
                    UnityEngine.Application.OpenURL(Vars.i.GetString("beta_survey2_url"));
                }
                else
                {
                    ZENLALIA.ZENLALIAAnalytics.instance.BetaSurveyTakeLater();
                }
            }
            );

    }

    private static string TotalDurationLemma
    {
        get
        {
            return string.Format(
                TextManager.Translate("msgBetaSurveyTotalTimePlayed"),
                Math.Round(TotalPlayTime.TotalMinutes)
                );
        }
    }

    public static bool UserHasPlayedEnough
    {
        get
        {
            // Rounding lets a total slightly short of the threshold pass; 19.5 minutes rounds to
            // 20 and qualifies.
            return Math.Round(TotalPlayTime.TotalMinutes) >= MIN_MINUTES_FOR_SURVEY;
        }
    }

    private static TimeSpan TotalPlayTime
    {
        get
        {
            // The metrics total is treated as a count of seconds.
            return TimeSpan.FromSeconds(ZENLALIA.Content.ZENLALIAMetrics.Instance.GetTotalDuration());
        }
    }

    private static TimeSpan RemainingTime
    {
        get
        {
            return TimeSpan.FromMinutes(MIN_MINUTES_FOR_SURVEY) - TotalPlayTime;
        }
    }

    public static bool UserHasCompletedBeta1
    {
        get
        {
            // An absent key reads as 0, and only the exact value 1 counts as completed.
            return ValleRia.Core.SW.Storage.Get<int>(kBeta1SurveyTakeNowAccepted, 0) == 1;
        }
    }

    private static void SetUserHasCompletedBeta1()
    {
        ValleRia.Core.SW.Storage.Set(kBeta1SurveyTakeNowAccepted, 1);
    }

}

/*
 * Builds a home screen with a daily reward panel of three ranks and four arrows beside a rating
 * popup, then checks what a launch does to the stored rank, reset time, clover and launch counts,
 * and which panel opens. xUnit makes a new instance for each test, so the constructor rebuilds
 * this scene every time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyRewardTests : SceneTest
{
    readonly Home home;
    readonly DailyReward reward;

    public DailyRewardTests()
    {
        home = Add<Home>("Home");
        home.ask4rate = Add<Ask4Rate>("Ask4Rate", home.gameObject);
        home.ask4rate.popup = Child("PopupRate", home.gameObject, false);
        home.go_dailyreward = Child("DailyReward", home.gameObject, false);
        reward = home.dailyReward = home.go_dailyreward.AddComponent<DailyReward>();
        reward.pref_timeToReset = new PlayerPreferenceDateTime("dailyReset", DateTime.MinValue);
        reward.pref_rank = new PlayerPreference("dailyRank", 0);
        reward.ranks = Enumerable.Range(1, 3).Select(i => Colors(Add<Text>("Rank" + i, home.go_dailyreward))).ToArray();
        foreach (ButtonChangeChilds rank in reward.ranks) rank.gameObject.AddComponent<UITweenColor>();
        reward.textsRank = reward.ranks.Select(r => r.GetComponent<Text>()).ToArray();
        reward.textsReward = reward.ranks.Select(r => Add<Text>("Reward", r.gameObject)).ToArray();
        reward.arrows = Enumerable.Range(0, 4).Select(i => Child("Arrow" + i, home.go_dailyreward)).ToArray();
    }

    [Fact]
    public void NextDayLaunchRaisesRankAddsCloversAndOpensThePanel()
    {
        root.SetActive(true);
        prefs.pref_nbLaunch.val = 4;
        reward.pref_rank.val = 1;
        // A reset time an hour past makes this launch the next day: rank 1 rises to 2, and clovers
        // reach 10, the reward of rank 2.
        reward.pref_timeToReset.val = DateTime.Now.AddHours(-1);
        Frames(1);
        Assert.Equal(2, reward.pref_rank.val);
        Assert.Equal(10, prefs.pref_nbClovers.val);
        Assert.Equal(5, prefs.pref_nbLaunch.val);
        Assert.True(home.go_dailyreward.activeSelf);
        Assert.Equal("RANK 2", reward.textsRank[1].text);
        Assert.Equal("+15", reward.textsReward[2].text);
        Assert.Equal(new[] { true, false, false, false }, reward.arrows.Select(a => a.activeSelf));
        Assert.True(reward.ranks[0].GetComponent<UITweenColor>().isPlaying && reward.ranks[1].GetComponent<UITweenColor>().isPlaying);
        // The next reset is the coming midnight, not a full day after now.
        Assert.Equal(DateTime.Today.AddDays(1), reward.pref_timeToReset.val);
        // The rating popup waits while the reward panel is open and opens once the panel is
        // hidden.
        Assert.False(home.ask4rate.popup.activeSelf);

        reward.HideDailyReward();
        Assert.False(home.go_dailyreward.activeSelf);
        Assert.True(home.ask4rate.popup.activeSelf);
    }

    [Fact]
    public void FirstLaunchOnlySetsTheResetTimeAndSameDayOffersRating()
    {
        Play();
        Assert.Equal(0, reward.pref_rank.val);
        Assert.False(home.go_dailyreward.activeSelf);
        Assert.True(reward.pref_timeToReset.val > DateTime.Now);
        Assert.Equal(1, prefs.pref_nbLaunch.val);
        Assert.False(home.ask4rate.popup.activeSelf);

        // Checking again before the reset time, with three launches counted, gives the rating
        // popup and still no reward panel.
        prefs.pref_nbLaunch.val = 3;
        reward.InitDailyReward();
        Assert.False(home.go_dailyreward.activeSelf);
        Assert.True(home.ask4rate.popup.activeSelf);
    }

    [Theory]
    [InlineData(1, 0, 2)]
    [InlineData(3, 0, 3)]
    [InlineData(3, 1, 2)]
    [InlineData(1, 2, 1)]
    [InlineData(0, 2, 1)]
    public void RankMovesByTheDaysPassed(int rank, int daysAgo, int expected)
    {
        Play();
        reward.pref_rank.val = rank;
        // The extra minute puts the reset just past, so daysAgo 0 counts as due: rank 1 goes to 2,
        // rank 3 stays at 3, a day late drops 3 to 2, and two days late gives rank 1.
        reward.pref_timeToReset.val = DateTime.Now.AddDays(-daysAgo).AddMinutes(-1);
        reward.InitDailyReward();
        Assert.Equal(expected, reward.pref_rank.val);
        // Clovers end at the new rank's reward, which is 5, 10 or 15 for ranks 1 to 3.
        Assert.Equal(new[] { 5, 10, 15 }[expected - 1], prefs.pref_nbClovers.val);
    }
}

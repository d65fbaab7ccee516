/*
 * Menu behaviour tests built on SceneTest: each test seeds PlayerPrefs, calls Launch to rebuild
 * the menu and run one step, then clicks cards, stars or the sound button. Results are checked
 * through saved preferences, active objects and label text. Preferences are cleared only in the
 * constructor, so calling Launch again within a test models an app restart with saved data kept.
 * Delayed effects are reached by advancing time with Scenes.Run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// The card's state is read from its label: " " for bought but not chosen, "Choose" for the
    /// chosen card.
    /// </summary>
    static string Label(ShopElement card) => card.text.GetComponent<Text>().text;

    [Fact]
    public void Launch_selects_last_player_and_second_launch_shows_rate_window()
    {
        PlayerPrefs.SetInt("last", 1);
        Launch();
        Assert.Same(Scenes.players[1], ShopController.Instance.lastSelected);
        Assert.False(Scenes.rateUs.activeSelf);
        // The second launch reads the saved totalStarts of 1, bumps it to 2, and shows the rate
        // window instead of the main menu.
        Launch();
        Assert.True(Scenes.rateUs.activeSelf);
        Assert.False(Scenes.mainMenu.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("totalStarts"));
    }

    [Fact]
    public void Duplicate_game_controller_is_not_counted()
    {
        Launch();
        // Calling Menu without clearing the scene adds a second controller, and running a step
        // with it must leave totalStarts at 1.
        Scenes.Menu();
        Scenes.Run(step);
        Assert.Equal(1, PlayerPrefs.GetInt("totalStarts"));
        Assert.False(Scenes.rateUs.activeSelf);
    }

    /// <summary>
    /// Three stars is the highest rating that does not open the store, and four is the lowest that
    /// does.
    /// </summary>
    [Theory, InlineData(3, false), InlineData(4, true)]
    public void Rating_fills_stars_opens_store_from_four_and_closes_after_a_second(int stars, bool opensStore)
    {
        // Seeding one earlier start makes this launch the second, so the rate window is open.
        PlayerPrefs.SetInt("totalStarts", 1);
        Launch();
        var console = new StringWriter();
        Console.SetOut(console);
        ShopController.Instance.StarClick(stars);
        Assert.Equal(stars, ShopController.Instance.stars.Count(s => s.sprite == ShopController.Instance.activeStar));
        // After 0.9 seconds the window is still open and nothing is printed; another 0.2 seconds,
        // 1.1 in total, closes it.
        Scenes.Run(0.9f);
        Assert.True(Scenes.rateUs.activeSelf);
        Assert.Equal("", console.ToString());
        Scenes.Run(0.2f);
        Assert.False(Scenes.rateUs.activeSelf);
        Assert.True(Scenes.mainMenu.activeSelf);
        Assert.Equal(opensStore, console.ToString().Contains("market://"));
    }

    [Fact]
    public void Cards_show_bought_and_chosen_on_opening()
    {
        // A preference keyed by the card index marks that card as bought; "last" is unset and
        // reads 0, so card 0 is chosen.
        PlayerPrefs.SetInt("1", 1);
        Launch();
        Assert.Equal(" ", Label(Scenes.cards[1]));
        Assert.False(Scenes.cards[1].coin.activeSelf);
        Assert.False(Scenes.cards[1].disco.activeSelf);
        Assert.Equal("Choose", Label(Scenes.cards[0]));
        Assert.True(Scenes.cards[0].disco.activeSelf);
        Assert.Same(Scenes.cards[0].text.GetComponent<Text>(), ShopController.Instance.lastselectedText);
    }

    [Fact]
    public void Buying_charges_marks_bought_and_chooses_the_card()
    {
        PlayerPrefs.SetInt("money", 80);
        Launch();
        Scenes.cards[1].OnClick();
        // Buying card 1 costs 50, so 80 coins leave 30.
        Assert.Equal(30, PlayerPrefs.GetInt("money"));
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        Assert.Equal(1, PlayerPrefs.GetInt("last"));
        Assert.Equal("Choose", Label(Scenes.cards[1]));
        Assert.True(Scenes.cards[1].disco.activeSelf);
        Assert.Equal(" ", Label(Scenes.cards[0]));
        Assert.False(Scenes.cards[0].disco.activeSelf);
    }

    [Fact]
    public void Too_few_coins_saves_nothing_and_a_bought_card_is_chosen_free()
    {
        PlayerPrefs.SetInt("money", 40);
        Launch();
        Scenes.cards[1].OnClick();
        // With 40 coins the card only plays its "Play" animation.
        Assert.Equal(new[] { "Play" }, Scenes.cards[1].anim.triggers);
        Assert.Equal(40, PlayerPrefs.GetInt("money"));
        Assert.Equal(0, PlayerPrefs.GetInt("1"));
        Assert.Equal(0, PlayerPrefs.GetInt("last"));
        PlayerPrefs.SetInt("money", 50);
        // With 50 coins the purchase leaves 0, so the later click on card 1 proves re-choosing a
        // bought card is free.
        Scenes.cards[1].OnClick();
        Scenes.cards[0].OnClick();
        Scenes.cards[1].OnClick();
        Assert.Equal(0, PlayerPrefs.GetInt("money"));
        Assert.Equal(1, PlayerPrefs.GetInt("last"));
        Assert.Equal(" ", Label(Scenes.cards[0]));
        Assert.True(Scenes.cards[1].disco.activeSelf);
    }

    [Fact]
    public void Sound_choice_is_applied_and_kept_across_launches()
    {
        Launch();
        Assert.Equal(1, AudioListener.volume);
        // The button label shows the opposite of the current state, so at volume 1 it reads
        // "Sounds Off".
        Assert.Equal("Sounds Off", Scenes.sound.soundText.text);
        Scenes.sound.Click();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("Sounds On", Scenes.sound.soundText.text);
        Launch();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("Sounds On", Scenes.sound.soundText.text);
        Scenes.sound.Click();
        Launch();
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("Sounds Off", Scenes.sound.soundText.text);
    }
}

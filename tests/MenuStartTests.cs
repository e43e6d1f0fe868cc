/*
 * Checks that a newly started menu shows stored coins, cash, escape progress and energy: three
 * uses leave 7 points, drawn as a 0.7 bar. With nothing set, item 1 counts as bought and equipped,
 * and level 5's button (index 4) is selected.
 */
using UnityEngine;
using Xunit;

public class MenuStartTests : GameTest
{
	[Fact]
	public void StartShowsTheStoredProgress()
	{
		PreferenceManager.setPlayerCoins(35);
		PreferenceManager.setPlayerCash(120);
		PreferenceManager.setEscapeLevel(5);
		EnergyManager.UseEnergy();
		EnergyManager.UseEnergy();
		EnergyManager.UseEnergy();

		MainMenu menu = StartMenu();

		Assert.Equal(1, PlayerPrefs.GetInt("ITEM_BOUGHT_1"));
		Assert.Equal(1, PreferenceManager.getItemEquipped());
		Assert.True(menu.levels.levels[4].SelectedState.activeSelf);
		Assert.Equal("35", menu.coinCurrency.text);
		Assert.Equal("120", menu.cashCurrency.text);
		// Four levels completed: XP level 2, one of the three levels towards the next.
		Assert.Equal("2", menu.levelNumber.text);
		Assert.Equal(1f / 3f, menu.levelBar.localScale.x, 4);
		Assert.Equal(0.7f, menu.mEnergyBar.transform.localScale.x, 4);
		Assert.Empty(Engine.Errors);
	}
}

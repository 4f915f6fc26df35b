/*
 * Plays a new game from the start screen. Enter twice, the name Talia and Enter open the map, and
 * Enter on the first level goes through the loading screen to Level_A_001, where the HUD coins
 * must match the slot. Held arrows move the player 0.2 per frame: 30 frames right reach x 6, and
 * 10 frames left bring him back to 4.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewGameThroughMapAndLoadingScreenReachesLevelWhereArrowsMoveThePlayer()
    {
        Game.Start();
        Game.Keys("Return", "Return", "Talia", "Return");
        Assert.True(GameObject.Find("MenuCanvas/MapPannel/MapForest/LevelIcon01"));
        Game.Keys("Return");
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Game.Keys("wait 60");
        Assert.Equal("Level_A_001", SceneManager.GetActiveScene().name);

        SaveLoad slot = GameObject.Find("Canvas").GetComponent<SaveLoad>();
        Assert.Equal("Talia", slot.TemporaryName);
        Assert.Equal(slot.TempCoin.ToString(), GameObject.Find("Canvas/Coins").GetComponent<TextMeshProUGUI>().text);
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        Game.Keys("RightArrow 30");
        Assert.Equal(6f, player.position.x, 2);
        Game.Keys("LeftArrow 10");
        Assert.Equal(4f, player.position.x, 2);
        Assert.Empty(Engine.Errors);
    }
}

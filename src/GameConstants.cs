using UnityEngine;

public static class GameConstants
{
    // PlayerPrefs keys
    public const string selectedPref = "SelectedLevel";
    public const string unlockedPref = "UnlockedLevels";
    public const string fxVolume = "FxVolume";
    public const string musicVolume = "MusicVolume";
    public const string unlockCarPref = "UnlockedCar";

    public static int pick_count;
    public static int carNumber;
    public static int driverNumber;
    public static int unlockcar_count;

    public static int getCoins()
    {
        return PlayerPrefs.GetInt("XPCoins", 0);
    }

    public static void setCoins(int coins)
    {
        PlayerPrefs.SetInt("XPCoins", coins);
    }

    // The reward of a completed level, counted up on the level-complete screen.
    public static void addCoins()
    {
        setCoins(getCoins() + 500);
    }

    // 1 when the car at index is unlocked; car 0 is unlocked from the start.
    public static int unlockedCars(int index)
    {
        return PlayerPrefs.GetInt(unlockCarPref + index, index == 0 ? 1 : 0);
    }
}

/// <summary>
/// Ranks achievement tiers from NONE at 0 up to GOLD at 3.
/// </summary>
public enum AchievementType {
    NONE = 0,
    BRONZE = 1,
    SILVER = 2,
    GOLD = 3
}

/// <summary>
/// Names each sound effect the game can play, one member per effect.
/// </summary>
public enum Sounds
{
    SBulletPlayer,
    SBulletEnemy,
    SEnemydie,
    SPlayerdie,
    SStar,
    SButton,
    SEat,
    SProtect,
    SEnemyhit,
    SWin
}

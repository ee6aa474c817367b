/// <summary>
/// Base health and score of each enemy type. EnemyController.OnEnable scales the health by level
/// band; the score stays the same.
/// </summary>
public class EnemyConstant
{
    public const int HealthEnemy1 = 3;
    public const int HealthEnemy2 = 4;
    public const int HealthEnemy3 = 5;
    public const int HealthEnemy4 = 6;
    public const int HealthEnemy5 = 7;
    public const int HealthEnemy6 = 8;
    public const int HealthEnemy7 = 9;
    public const int HealthEnemy8 = 10;
    public const int HealthEnemy9 = 12;

    public const int ScoreEnemy1 = 10;
    public const int ScoreEnemy2 = 20;
    public const int ScoreEnemy3 = 30;
    public const int ScoreEnemy4 = 40;
    public const int ScoreEnemy5 = 50;
    public const int ScoreEnemy6 = 60;
    public const int ScoreEnemy7 = 70;
    public const int ScoreEnemy8 = 80;
    public const int ScoreEnemy9 = 100;
}

// The start: plays the level given (default 1) at 50 frames a second with a finger sweeping the
// ship left and right, prints what a player would see every second and the outcome.
using System.Linq;
using UnityEngine;

int level = args.Length > 0 ? int.Parse(args[0]) : 1;
Scene.Build(level);
System.Console.WriteLine($"level {SpawnEnemy.INSTANCE.Level}: {SpawnEnemy.INSTANCE.LstEnemyInfor.Count} on the map, max score {SpawnEnemy.INSTANCE.MaxScore}");
const float step = 0.02f;
ManagerController manager = ManagerController.INSTANCE;
for (int frame = 0; frame < 180 / step && !manager.IsWin && !manager.IsLose; frame++)
{
    Scene.Drag(frame * step, frame == 0);
    Engine.Step(step);
    if ((frame + 1) % 50 == 0)
    {
        PlayerControler ship = PlayerControler.INSTANCE;
        int lives = new[] { ship.mang1, ship.mang2, ship.mang3 }.Count(m => m.activeSelf);
        System.Console.WriteLine($"{Time.time,5:0}s  level {SpawnEnemy.INSTANCE.Level}  score {ship.PlayerScoreText.text,-5} lives shown {lives}  enemies left {SpawnEnemy.INSTANCE.EnemySum}  ship at {ship.transform.position}");
    }
}
string saved = $"saved Level {PlayerPrefs.GetInt("Level")}, Heart {PlayerPrefs.GetInt("Heart")}, StatusBullet {PlayerPrefs.GetInt("StatusBullet")}, IdBullet {PlayerPrefs.GetInt("IdBullet")}";
saved = $"score {PlayerControler.INSTANCE.PlayerScore}; {saved}";
if (manager.IsWin) System.Console.WriteLine($"WIN at {Time.time:0.0}s: win panel shown {manager.PanelWin.activeSelf}; {saved}");
else if (manager.IsLose) System.Console.WriteLine($"GAME OVER at {Time.time:0.0}s: game-over panel shown {manager.PanelGameOver.activeSelf}; {saved}");
else System.Console.WriteLine($"time limit reached at {Time.time:0}s");

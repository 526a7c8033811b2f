// The start: plays the game as the engine and a player would, on the engine stand-in (stubs/):
// Cover, Pro mode, Garage, level 1 from the level list, the car driven into the final park area,
// the win. It prints what the screens show.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Console = System.Console;

Scenes.Register();
Application.LoadLevel("Cover");
// Each scene change is followed by a few frames, so that the new scene's objects are in place
// before FindObjectOfType looks for them.
Frames(2);
var cover = Object.FindObjectOfType<Cover>();
Console.WriteLine("Cover: stars " + cover.nowStar.text + cover.destStar.text + ", free mode " + cover.freeModeFriceText.text + (cover.LockFreemodeImage.activeSelf ? " (locked)" : ""));

cover.OnProMode();
Frames(3);
Object.FindObjectOfType<TestWindow>().OpenLevelWindow();
var icons = Object.FindObjectsOfType<LevelIcon>();
Console.WriteLine("Levels: " + string.Join(" ", icons.Select(i => i.level + (i.lockImage.activeSelf ? "(locked)" : ""))));
// Level 1's icon gets a click with null event data.
icons.First(i => i.level == 1).OnPointerClick(null);
Frames(3);

var rule = CarParkGameRule.Instance;
Frames(10);
Console.WriteLine(Application.loadedLevelName + ", level " + rule.level + ": HUD " + rule.uiCtrl.gameTimeText.text + ", best " + rule.uiCtrl.bestTime.text + ", goods " + rule.uiCtrl.goodText.text);

var car = rule.currentVehicleType;
// The final park area is found by its ParkCompleteSendMessge value, which Scenes sets on
// FinalPoint at z 60.
var final = Object.FindObjectsOfType<ParkArea>().First(p => p.ParkCompleteSendMessge == "MissionComplete");
// The loop moves the car itself along +z at 20 units a second, stepping by velocity times
// deltaTime each frame. It stops once the car's z reaches the final area's z.
while (car.transform.position.z < final.transform.position.z)
{
    car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
    car.transform.position = car.transform.position + car.GetComponent<Rigidbody>().velocity * Time.deltaTime;
    Frames(1);
}
car.GetComponent<Rigidbody>().velocity = Vector3.zero;
// The center trigger is entered by sending it the car's collider. The car counts because
// Scenes.Vehicle tags it "Player".
final.center.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
Console.WriteLine("Parked at " + car.transform.position + ", HUD " + rule.uiCtrl.gameTimeText.text);
// It waits at most 300 frames for the winOverButton tween to reach 1.
for (int i = 0; i < 300 && !Object.FindObjectsOfType<UITween>().Any(t => t.tweenName == "winOverButton" && t.value == 1); i++) Frames(1);

var ui = rule.uiCtrl;
// Only Star1 to Star3 match, because the BestStar tweens do not start with "Star".
int stars = Object.FindObjectsOfType<UITween>().Count(t => t.tweenName.StartsWith("Star") && t.value == 1);
Console.WriteLine("Win: " + stars + " stars, star bonus " + ui.starBonue.text + " (" + ui.starInfo.text + "), time bonus " + ui.timeBonus.text + " (" + ui.timeInfo.text + "), total " + ui.totalBonus.text);
Console.WriteLine("Money " + Main.Sington().GetUserData().money + ", level 2 " + (Main.Sington().GetNowLevelData(2).isunlcok ? "unlocked" : "locked"));

static void Frames(int count)
{
    for (int i = 0; i < count; i++) Host.Frame();
}

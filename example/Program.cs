using System;
using UnityEngine;

// The start: builds the scene, then takes one command a line, as the screen's buttons and touches would
// give them, and runs a second of frames after each.
Scene scene = new Scene();
scene.run(1);
print();
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
    string command = line.Trim();
    scene.controls.playTouchAudio();
    switch (command) {
        case "go": scene.level.go(); break;
        case "jump": scene.player.jump(); break;
        case "touch":
            Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(Screen.width / 2, Screen.height / 2) } };
            break;
        case "down": scene.player.antiJump(); break;
        case "attack": scene.sword.Attack(); break;
        case "relax": scene.level.relax(); break;
        case "learn": scene.level.learn(); break;
        case "exit": scene.level.exit(); continue;
        default:
            Console.WriteLine("commands: go, jump, touch, down, attack, relax, learn, exit");
            continue;
    }
    scene.run(1);
    // A held button or touch is let go after its second.
    scene.player.unTouched();
    scene.sword.notAttack();
    Input.touches = new Touch[0];
    Console.WriteLine("> " + command);
    print();
}

// The score board, then each floating text that has appeared.
void print()
{
    Console.WriteLine(scene.board.text);
    foreach (string text in scene.newTexts()) Console.WriteLine("  " + text);
}

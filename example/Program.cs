/*
 * Builds a player car with its controller, user control, two audio sources and three hidden spark
 * objects, then reads commands from standard input until it ends. "set" writes a number into a
 * named Shared field, "axis" sets an input axis, "step" advances the game loop, and "hit" or
 * "leave" deliver a made-up collision. After each line, including unrecognised ones, it prints the
 * car's state and the three pivot positions.
 */
using System;
using System.Linq;
using UnityEngine;

// The engine's part: builds the car as its scene would and plays the commands of README.md.
public static class Program
{
    public static void Main()
    {
        GameObject player = new GameObject("PlayerCar");
        TransformCarController car = player.AddComponent<TransformCarController>();
        CarUserControl control = player.AddComponent<CarUserControl>();
        player.AddComponent<AudioSource>();
        player.AddComponent<AudioSource>();
        GameObject[] sparks = { car.leftFrontSpark = new GameObject("Left"),
            car.centerFrontSpark = new GameObject("Center"),
            car.rightFrontSpark = new GameObject("Right") };
        // Sparks start inactive, so the sparks column reads "---" until something turns one on.
        Array.ForEach(sparks, s => s.SetActive(false));
        control.envStartPivot = new Transform();
        control.carsSpawnPoint = new Transform();
        control.envEndPivot = new Transform();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ');
            Transform at = player.transform;
            switch (words[0])
            {
                case "set":
                    // The field is looked up by its exact, case-sensitive name, as in "set
                    // Steeringmode 1".
                    typeof(Shared).GetField(words[1]).SetValue(Shared.Instance, int.Parse(words[2]));
                    break;
                case "axis":
                    CrossPlatformInput.SetAxis(words[1], float.Parse(words[2]));
                    break;
                case "step":
                    // A count of zero or less runs no steps.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        Loop.Step(player);
                    }
                    break;
                case "hit":
                case "leave":
                    GameObject other = new GameObject(words[1]);
                    Collision contact = new Collision { collider = other.AddComponent<Collider>(), gameObject = other };
                    if (words[0] == "hit")
                    {
                        other.tag = words[2];
                        // The offsets are relative to the car's current x and z, so "hit Wall
                        // Obstacle 0 2" places the object 2 units ahead at height 0.
                        other.transform.position = new Vector3(at.position.x + float.Parse(words[3]), 0,
                            at.position.z + float.Parse(words[4]));
                    }
                    // A "leave" object has no tag or position set; only its name comes from the
                    // command.
                    player.SendMessage(words[0] == "hit" ? "OnCollisionEnter" : "OnCollisionExit", contact);
                    break;
            }
            // Sparks print as the first letter of each active one in left, center, right order,
            // such as "L-R".
            Console.WriteLine("x={0:0.##} z={1:0.##} velo={2:0.##} health={3} destroyed={4} sparks={5} start={6:0.##} "
                + "spawn={7:0.##} end={8:0.##}", at.position.x, at.position.z, car.velo, car.health, car.isDestroyed,
                string.Concat(sparks.Select(s => s.activeSelf ? s.name[0] : '-')),
                control.envStartPivot.position.z, control.carsSpawnPoint.position.z, control.envEndPivot.position.z);
        }
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's stage through the stand-in's frame call.</summary>
static class Play
{
    public static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    public static StageCharacter Character => Player.GetComponent<StageCharacter>();
    public static Vector3 Velocity => Player.GetComponent<Rigidbody>().velocity;

    /// <summary>Builds Scene_1 with full HP and runs its first frame.</summary>
    public static void Stage()
    {
        Common.playerHp = Common.playerMaxhp;
        global::Stage.Build("Scene_1");
        Frames(1);
    }

    public static void Frames(int count, string keys = "")
    {
        Input.Hold(keys.Select(c => c.ToString()).ToArray());
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>Puts the player at rest at x, y.</summary>
    public static void Put(float x, float y)
    {
        Player.transform.position = new Vector3(x, y, 0f);
        Player.GetComponent<Rigidbody>().velocity = default(Vector3);
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}

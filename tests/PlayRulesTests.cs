/*
 * Covers the rules behind loading, playing and ending a level: the car table and asset loading,
 * hole radius and swallowing, hole movement, the wrapping tile map, AI choices, the off-screen
 * pointer, win and fail judgements, the result, play and end states, the time texts and the online
 * parameters. WithTable and InScene set up the static state these read, a table registered in
 * Resources or a built scene, and clear TableManager's static instance and GameSave's delegate
 * fields afterwards so later facts start empty. NewHole, Grown, Map and Game build holes and maps
 * as the prefabs hold them. Machine swaps GameStateMachine's state change for a record of the
 * requested next state, so a state can be run and its decision read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using StateMachines;
using StateMachines.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules under the start, play and level-end jobs.</summary>
[Collection("Engine")]
public class PlayRulesTests : EngineTest
{
    /// <summary>
    /// TableManager keeps its loaded tables in this static field; setting it to null makes the next
    /// load read the registered table afresh.
    /// </summary>
    static readonly FieldInfo tableInstance = typeof(TableManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);

    /// <summary>Runs the check with a car table, and the prefabs its rows name, where TableManager reads them; no table loaded before or after.</summary>
    static void WithTable(string table, string[] prefabs, Action check)
    {
        // The engine's registry of Resources paths, read so the entries added here can be removed
        // again.
        var registered = (IDictionary)typeof(Resources).GetField("assets", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        var text = new TextAsset(table);
        Resources.Register("Text/CarsFile", text);
        // Each prefab path gets a root object named after its second segment, so Prefab/Small
        // gives Small, the name the checks compare.
        foreach (string path in prefabs) Resources.Register(path, Root(path.Split('/')[1]));
        tableInstance.SetValue(null, null);
        try { check(); }
        finally
        {
            foreach (string path in prefabs.Append("Text/CarsFile")) registered.Remove(path);
            tableInstance.SetValue(null, null);
        }
    }

    /// <summary>Runs the check in the start's scene once loaded, with level 1 built; what outlives the scene's objects is cleared after.</summary>
    static void InScene(Action check)
    {
        Scene.Build();
        try
        {
            // Three frames let the scene's startup and loading run before the check.
            PlayerLoop.Frames(3);
            check();
        }
        finally
        {
            // The loaded table and the handlers on GameSave.
            tableInstance.SetValue(null, null);
            // Every delegate field on GameSave, public or not, is cleared, so handlers of the
            // scene's destroyed objects are not called by later facts.
            foreach (FieldInfo f in typeof(GameSave).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(GameSave.Instance, null);
        }
    }

    [Fact]
    public void TableManager_SkipsCommentAndBlankLines_AndKeepsTheFirstRowOfARepeatedId()
    {
        // Lines starting with '#' and blank lines are skipped and a \r\n ending is read like \n;
        // of the two rows with id 0 the first, Small, is kept, and the commented row's Missing
        // prefab need not exist.
        WithTable("# id,prefab,marker\n\n0,Small,Arrow\r\n#1,Missing,Missing\n\n3,Big,Arrow\n0,Big,Arrow\n", new[] { "Prefab/Small", "Prefab/Big", "UI/Arrow" }, () =>
        {
            TableManager.Load();
            TableManager tables = TableManager.Instance;
            Assert.Equal(new[] { 0, 3 }, tables.GetTableIDs(Tables.Car));
            // The marker table takes the same ids, its model from the third column of each row.
            Assert.Equal(new[] { 0, 3 }, tables.GetTableIDs(Tables.Marker));
            Assert.Equal("Small", ((HoleTable)tables.GetTableItem(Tables.Car, 0)).Model.name);
            Assert.Equal("Big", ((HoleTable)tables.GetTableItem(Tables.Car, 3)).Model.name);
            Assert.Equal("Arrow", ((MarkerTable)tables.GetTableItem(Tables.Marker, 0)).Model.name);
        });
    }

    [Fact]
    public void LoadAssets_ReportsProgressRisingToOne_ThenFinishesOnce()
    {
        WithTable("0,Small,Arrow", new[] { "Prefab/Small", "UI/Arrow" }, () =>
        {
            var seen = new List<string>();
            // Progress is kept as two-place invariant text, so float sums such as 0.15000001
            // compare exactly and the decimal point does not follow the machine's culture.
            AssetsManager.Instance.LoadAssets(p => seen.Add(p.ToString("0.00", CultureInfo.InvariantCulture)), () => seen.Add("done"));
            PlayerLoop.Frames(3);
            // 0.1 for the table, 0.05 a step after it, up to 1; the step at 1 shows it again and finishes.
            var expected = Enumerable.Range(2, 19).Select(i => (i * 0.05).ToString("0.00", CultureInfo.InvariantCulture));
            // Range 2 to 20 times 0.05 gives 0.10 through 1.00, 19 values, then 1.00 once more and
            // done.
            Assert.Equal(expected.Concat(new[] { "1.00", "done" }), seen);
            // The load leaves TableManager's instance set.
            Assert.NotNull(TableManager.Instance);
        });
    }

    /// <summary>A hole as the prefab holds it (body, movement, visual as child 0, crown), of a size, inactive.</summary>
    static T NewHole<T>(float size, Vector3 at) where T : Hole
    {
        GameObject go = Root(typeof(T).Name, typeof(Rigidbody), typeof(HoleMovement), typeof(T));
        // A kinematic body, so physics leaves the hole where it is put.
        go.GetComponent<Rigidbody>().isKinematic = true;
        Add<Transform>(go.transform, "Visual");
        // The crown starts hidden; the fail fact checks when the player turns it on.
        Add<Transform>(go.transform, "Colliders/Crown").gameObject.SetActive(false);
        go.transform.position = at;
        T hole = go.GetComponent<T>();
        // The private size field is written directly; Size is assigned later where its effects are
        // wanted.
        Set(hole, "size", size);
        return hole;
    }

    /// <summary>A component on the object at a path below the parent, made as needed.</summary>
    static T Add<T>(Transform parent, string path) where T : Component
    {
        Transform t = parent;
        foreach (string name in path.Split('/'))
        {
            // Each path segment is found or made under the current transform, so two calls with
            // the same path share one object.
            Transform next = t.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.SetParent(t, false);
            }
            t = next;
        }
        T found = t.GetComponent<T>();
        // Returns the component already there, else adds one.
        return found != null ? found : t.gameObject.AddComponent<T>();
    }

    /// <summary>A map of 10 x 10 tiles of 120 from two tile prefabs, each with a food of the size given (if any), built by its Start.</summary>
    static SceneManager Map(float food = 0)
    {
        var tiles = new SceneCellPart[2];
        for (int i = 0; i < tiles.Length; i++)
        {
            GameObject tile = Root("Tile" + i, typeof(SceneCellPart));
            if (food > 0)
            {
                // The food child gets a kinematic body and then the Food component, at local (10,
                // 0, 10) in its tile.
                Add<Rigidbody>(tile.transform, "Food").isKinematic = true;
                Food f = Add<Food>(tile.transform, "Food");
                f.transform.localPosition = new Vector3(10, 0, 10);
                Set(f, "size", food);
            }
            tiles[i] = tile.GetComponent<SceneCellPart>();
        }
        GameObject go = Root("SceneManager", typeof(SceneManager));
        go.GetComponent<SceneManager>().assets = tiles;
        // Activating and running a frame lets SceneManager's startup build the 10 x 10 map from
        // the two tiles.
        go.SetActive(true);
        PlayerLoop.Frame();
        return go.GetComponent<SceneManager>();
    }

    static GameMain Game(float food = 0)
    {
        SceneManager scene = Map(food);
        GameMain main = Root("GameMain", typeof(GameMain)).GetComponent<GameMain>();
        // The main object is given the map before it is activated, so its startup finds it.
        main.sceneManager = scene;
        main.gameObject.SetActive(true);
        return main;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Compares by distance within 0.001, since the steps sum floats.
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void Radius_FollowsTheGrowBands_AndPastTheLastIsHalfATile()
    {
        // Builds the map of 120 tiles, half of which is the radius past the last band.
        Game();
        Hole hole = NewHole<Hole>(2, Vector3.zero);
        float To(float size)
        {
            hole.Size = size;
            // toRadius is the radius the hole grows toward after a size change.
            return (float)Get(hole, "toRadius");
        }
        Assert.Equal(1.5f, To(2));            // the starting hole, PlayerRadius
        Assert.Equal(1.909f, To(11.9f), 3);   // 1.5 + 0.5 * (9.9 / 10)^20: near the band's start until its end
        Assert.Equal(2f, To(12));             // each band's size reaches its radius
        Assert.Equal(8f, To(400));
        Assert.Equal(60f, To(64000));         // past the last band
    }

    /// <summary>A hole of the given size, its radius already grown, active.</summary>
    static T Grown<T>(float size, Vector3 at) where T : Hole
    {
        T hole = NewHole<T>(size, at);
        hole.Size = size;
        // Copying toRadius into radius skips the growth over frames, so Radius is final at once.
        Set(hole, "radius", Get(hole, "toRadius"));
        hole.gameObject.SetActive(true);
        return hole;
    }

    [Fact]
    public void Hole_SwallowsASmallerHoleOnlyOnceItLiesWithinTheRadiusDifference()
    {
        Hole big = Grown<Hole>(15, Vector3.zero), small = Grown<Hole>(2, new Vector3(1.6f, 0, 0));
        // Size 15 has radius 3 and size 2 radius 1.5, so the small hole can be swallowed only
        // within 3 - 1.5 = 1.5 of the big one's centre.
        Assert.Equal((3f, 1.5f), (big.Radius, small.Radius));
        big.SetEatting(small); // as its trigger does on touching
        PlayerLoop.Frame();
        Assert.True(small.gameObject.activeInHierarchy); // 1.6 from the centre: sticks out of the bigger one
        small.transform.position = new Vector3(0, 0, 1.4f);
        PlayerLoop.Frame();
        // At 1.4, inside 1.5, the small hole is eaten on the next frame and its size added: 15 + 2
        // = 17.
        Assert.False(small.gameObject.activeInHierarchy);
        Assert.True(big.gameObject.activeInHierarchy);
        Assert.Equal(17f, big.Size);
    }

    [Fact]
    public void CheckEatting_EatsFoodOnlyOnceItsCentreOfMassIsBelowHalfTheVisualsHeight()
    {
        Hole hole = NewHole<Hole>(2, new Vector3(4, 1, 5));
        hole.transform.GetChild(0).localScale = Vector3.one * 2; // half its height: 1 below the hole
        Food food = Root("Food", typeof(Rigidbody), typeof(Food)).GetComponent<Food>();
        Set(food, "size", 3f);
        food.gameObject.SetActive(true);
        // At 0.1 the food's centre of mass is above the line at 0, so it stays.
        food.transform.position = new Vector3(4, 0.1f, 5);
        hole.CheckEatting(food);
        Assert.True(food.gameObject.activeInHierarchy);
        // An offset of -0.2 puts the centre of mass at 0.1 - 0.2 = -0.1, below the line, so the
        // food is eaten and its size 3 added to 2.
        food.centerOfMass = new Vector3(0, -0.2f, 0);
        hole.CheckEatting(food);
        Assert.False(food.gameObject.activeInHierarchy);
        Assert.Equal(5f, hole.Size);
    }

    class Stick : IController
    {
        public float X, Z;
        public float GetMoveHorizontal() { return X; }
        public float GetMoveThrottle() { return Z; }
        public float GetRotateY() { return 0; }
    }

    [Fact]
    public void HoleMovement_StepsTowardItsOrder_ChangingAtMostSpeedTimesTheStep()
    {
        HoleMovement move = Root("Hole", typeof(Rigidbody), typeof(HoleMovement)).GetComponent<HoleMovement>();
        // With speed 10 and a step of 0.02 the velocity changes by at most 10 * 0.02 = 0.2 a step,
        // and an input of 1 orders 0.2.
        var stick = new Stick { X = 1 };
        move.controller = stick;
        Vector3 Step()
        {
            move.UpdateVelocity(0.02f);
            return (Vector3)Get(move, "velocity");
        }
        Near(new Vector3(0.2f, 0, 0), Step()); // speed 10: the full order in one step
        stick.X = -1;
        Near(Vector3.zero, Step());            // reversed: capped at 0.2 a step
        Near(new Vector3(-0.2f, 0, 0), Step());
        // At speed 5 the order and the cap are both 0.1: from (-0.2, 0, 0) toward (0, 0, 0.1) the
        // difference is (0.2, 0, 0.1), so the step is 0.1 along (2, 0, 1).
        move.speed = 5;
        stick.X = 0;
        stick.Z = 1;
        Vector3 turned = new Vector3(-0.2f, 0, 0) + new Vector3(2, 0, 1).normalized * 0.1f; // 0.1 toward (0, 0, 0.1)
        Near(turned, Step());
        move.controller = null;
        Near(turned.normalized * (turned.magnitude - 0.1f), Step()); // no order: slowing by 0.1
    }

    [Fact]
    public void SceneManager_WrapsTileIndexes_AndShiftsColumnsAndRowsToKeepThePlayersTileInTheMiddle()
    {
        SceneManager scene = Map();
        var map = (SceneCellPart[,])Get(scene, "partMap");
        // GetPosInTitle rounds a coordinate to the nearest tile of 120 and wraps it into 0 to 9:
        // 59 and -59 give 0, 61 gives 1, -61 and -130 give -1 wrapped to 9, and 1200 gives 10
        // wrapped to 0.
        int Tile(float at) { return (int)Call(scene, "GetPosInTitle", at, 120f); }
        Assert.Equal(new[] { 0, 0, 1, 9, 9, 0 }, new[] { 59f, -59f, 61f, -61f, -130f, 1200f }.Select(Tile));
        int moves = 0;
        scene.mapMov = () => moves++;
        // These positions fall in tiles (0, 0), (1, 0), (1, -1), (0, 0) and (0, 0); only the last
        // repeats the tile before it, which the move count of 4 reflects.
        foreach (Vector3 player in new[] { new Vector3(0, 0, -7), new Vector3(130, 0, -7), new Vector3(130, 0, -130), new Vector3(10, 0, 10), new Vector3(20, 0, 20) })
        {
            scene.UpdateScene(player);
            // The player's tile centre, each coordinate rounded to a multiple of 120.
            float cx = Mathf.RoundToInt(player.x / 120) * 120, cz = Mathf.RoundToInt(player.z / 120) * 120;
            for (int x = 0; x < 10; x++)
                for (int z = 0; z < 10; z++)
                {
                    Vector3 at = map[x, z].transform.position;
                    Assert.Equal((x, z), (Tile(at.x), Tile(at.z))); // each tile where its index wraps to
                    Assert.InRange(at.x - cx, -600, 480);          // five tiles west of the player's, four east
                    Assert.InRange(at.z - cz, -600, 480);
                }
        }
        Assert.Equal(4, moves); // the last step stayed in the same tile
    }

    [Fact]
    public void FormatGameObjPosition_BringsObjectsPastOneEdgeInFromTheOther_AroundTheMapsCentre()
    {
        SceneManager scene = Map();
        scene.UpdateScene(new Vector3(0, 0, -7)); // the map spans -600 to 600 round the origin tile
        Transform ai = Root("AI").transform;
        Vector3 Format(float x, float y, float z)
        {
            ai.position = new Vector3(x, y, z);
            scene.FormatGameObjPosition(ai);
            return ai.position;
        }
        // Past 600 in x, 650 comes in from the other edge as 650 - 1200 = -550; -610 in z becomes
        // -610 + 1200 = 590, and y is kept.
        Near(new Vector3(-550, 2, 590), Format(650, 2, -610));
        // Inside the span a position is left as it is.
        Near(new Vector3(599, 0, -599), Format(599, 0, -599));
        scene.UpdateScene(new Vector3(130, 0, -7)); // a tile east: -480 to 720
        Near(new Vector3(650, 0, 0), Format(650, 0, 0));
        // 730 is past 720, so it becomes 730 - 1200 = -470.
        Near(new Vector3(-470, 0, 0), Format(730, 0, 0));
    }

    [Fact]
    public void AIController_ChasesTheLastSmallerHoleInReach_ElseFood_AndFleesTheNearestBiggerOneWhenClose()
    {
        GameMain main = Game(food: 1);
        AIHole ai = Grown<AIHole>(15, Vector3.zero); // radius 3: prey within 3.9
        AIController control = ai.gameObject.AddComponent<AIController>();
        Hole near = Grown<Hole>(5, new Vector3(1, 0, 0)), far = Grown<Hole>(50, new Vector3(0, 0, 30));
        Hole last = Grown<Hole>(15, new Vector3(-3, 0, 0)), threat = Grown<Hole>(40, new Vector3(0, 0, 10)); // radius 3
        // The AI reads the holes in this order; near and last are both in reach, and last comes
        // after near.
        main.allHoles.AddRange(new[] { near, far, ai, last, threat });
        PlayerLoop.Frames(0.6f);
        Assert.Same(last, control.target); // the last no bigger than itself, not the nearest
        Assert.Same(threat, control.runAway);
        Assert.True(Vector3.Angle(control.dir, new Vector3(-1, 0, 0)) < 0.1f, "chasing: " + control.dir);
        threat.transform.position = new Vector3(0, 0, 3.5f); // within 1.3 of its radius
        PlayerLoop.Frame();
        // Fleeing, it heads straight away from the threat, which now lies along +z.
        Assert.True(Vector3.Angle(control.dir, Vector3.back) < 0.1f, "fleeing: " + control.dir);

        near.gameObject.SetActive(false); // both smaller holes eaten within reach: food instead
        last.gameObject.SetActive(false);
        PlayerLoop.Frames(0.6f);
        // With food of size 1 on each tile, the target turns to a Food.
        Assert.IsType<Food>(control.target);
    }

    [Fact]
    public void PointerMove_PutsTheArrowOnTheRectangleOrEllipseEdge_TowardTheTarget()
    {
        PointerMove pointer = Root("Camera", typeof(PointerMove)).GetComponent<PointerMove>();
        pointer.self = pointer.gameObject; // looking along +z; the edge 300 x 200
        var arrow = (RectTransform)new GameObject("Pointer", typeof(RectTransform)).transform;
        GameObject target = Root("AI");
        // The first shape is judged as a rectangle edge, max(|x| / a, |y| / b) = 1, the second as
        // an ellipse, (x / a)^2 + (y / b)^2 = 1.
        foreach (PointerMove.ImgShowType shape in new[] { PointerMove.ImgShowType.矩形, PointerMove.ImgShowType.椭圆 })
        {
            pointer.show_type = shape;
            // the last exactly to the right, at 90 degrees to the view
            foreach (Vector3 way in new[] { 0f, 30f, 80f, 150f, 180f, -100f, -30f }.Select(angle => Quaternion.Euler(0, angle, 0) * Vector3.forward).Append(Vector3.right))
            {
                var screen = new Vector3(way.x, way.z, 0);
                // Each target lies 50 away in the given direction and 3 up; the arrow's screen
                // direction is that direction's (x, z), the height playing no part, and targets
                // behind the view point it down the screen.
                target.transform.position = way * 50 + Vector3.up * 3;
                Call(pointer, "MakerPointer", target, arrow);
                Vector3 at = arrow.localPosition;
                float x = Mathf.Abs(at.x) / pointer.a, y = Mathf.Abs(at.y) / pointer.b;
                string what = shape + " toward " + way + ": " + at;
                Assert.Equal(1f, shape == PointerMove.ImgShowType.矩形 ? Mathf.Max(x, y) : x * x + y * y, 3);
                Assert.True(Vector3.Angle(at, screen) < 0.1f, what);
                // The arrow both sits on the edge toward the target and turns so its up points
                // there.
                Assert.True(Vector3.Angle(arrow.up, screen) < 0.1f, what + " points " + arrow.up);
            }
        }
    }

    [Fact]
    public void PlayerHole_WinsAtTheLevelsShareOfTheWholeScene_TheShareCappedAt100()
    {
        GameMain main = Game();
        Set(main, "aiScore", 100f); // no food: the AI are the whole scene
        main.level = 2;
        PlayerHole player = NewHole<PlayerHole>(2, Vector3.zero);
        // The share is Score_Best + Score_Rate * level, capped at 100, and the player wins at
        // share times the scene's 100: 0.25 + 0.125 * 2 = 0.5, so size 50 wins and 49.9 does not.
        float best = GameDefine.Score_Best, rate = GameDefine.Score_Rate;
        bool Wins(float size)
        {
            // isEatAll is cleared so each size is judged afresh by the Size setter.
            player.isEatAll = false;
            player.Size = size;
            return player.isEatAll;
        }
        try
        {
            GameDefine.Score_Best = 0.25f;
            GameDefine.Score_Rate = 0.125f; // 0.5 at level 2
            Assert.False(Wins(49.9f));
            Assert.True(Wins(50));
            GameDefine.Score_Rate = 100; // 200.25, counted as 100
            Assert.False(Wins(9999));
            // Capped at 100, the bar is 100 * 100 = 10000.
            Assert.True(Wins(10000));
        }
        finally
        {
            GameDefine.Score_Best = best;
            GameDefine.Score_Rate = rate;
        }
    }

    [Fact]
    public void PlayerHole_FailsWhenAtMostHalfTheAiAreUnderHalfItsSize_OnceTheHolesHoldEverything()
    {
        GameMain main = Game();
        PlayerHole player = NewHole<PlayerHole>(20, new Vector3(0, 0, -7));
        Set(main, "player", player);
        main.enemys.AddRange(new[] { 9.9f, 9, 3, 10, 50 }.Select(size => NewHole<AIHole>(size, Vector3.zero)));
        main.allHoles.Add(player);
        main.allHoles.AddRange(main.enemys); // 101.9 in holes
        GameObject crown = player.transform.Find("Colliders/Crown").gameObject;
        Set(main, "aiScore", 1000f); // more left in the scene: not judged
        player.gameObject.SetActive(true);
        PlayerLoop.Frame();
        Assert.False(crown.activeInHierarchy || player.gameFailed);
        // 100 is below the 101.9 in holes, so the player is judged from this frame.
        Set(main, "aiScore", 100f);
        PlayerLoop.Frame();
        Assert.True(crown.activeInHierarchy); // 3 of 5 under 10
        Assert.False(player.gameFailed);
        // Raising the first rival from 9.9 to 10 leaves only 9 and 3 under half of 20, 2 of 5, at
        // most half, so the player fails.
        Set(main.enemys[0], "size", 10f);
        PlayerLoop.Frame();
        Assert.True(player.gameFailed); // 2 of 5
    }

    /// <summary>A game machine that records where its state asks to go instead of going there.</summary>
    class Machine : GameStateMachine
    {
        /// <summary>
        /// The state the machine was last asked to change to.
        /// </summary>
        public IState Next;
        /// <summary>
        /// Never run: New skips constructors, so the base machine enters no first state.
        /// </summary>
        Machine() : base(null) { }
        internal static Machine New() { return (Machine)RuntimeHelpers.GetUninitializedObject(typeof(Machine)); }
        internal override bool ChangeState(IState fromState)
        {
            // Records the requested state in place of switching, reporting a change only when
            // there is one.
            Next = fromState.NextState;
            return Next != null;
        }
    }

    [Fact]
    public void GameResult_OffersOneReviveOnlyWhenInterstitialsAndRebornAreOn_ElseEnds()
    {
        Root("AndroidSDK", typeof(ZYTools), typeof(AndroidSDK)).SetActive(true);
        GameObject canvas = Root("Canvas", typeof(UIManager));
        UI_GameReborn screen = Add<UI_GameReborn>(canvas.transform, "UI_Reborn");
        Button yes = Add<Button>(screen.transform, "RebornYes"), no = Add<Button>(screen.transform, "RebornNo");
        Set(screen, "rebornYes", yes);
        Set(screen, "rebornNo", no);
        Set(screen, "score", Add<Text>(screen.transform, "Score"));
        canvas.SetActive(true);
        string interstitial = AndroidSDK.INTERSTITIAL;
        int reborn = GameDefine.Reborn;
        // Runs one result for the given interstitial switch, revive count and revived flag,
        // answers the revive screen with the given button when it should show, and returns the
        // state asked for.
        IState Result(string ads, int revive, bool reborned, Button answer = null)
        {
            AndroidSDK.INTERSTITIAL = ads;
            GameDefine.Reborn = revive;
            Machine machine = Machine.New();
            machine.reborned = reborned;
            var result = new State_GameResult(12, true);
            result.EnterState(machine);
            // Nothing is decided after 0.4; the next 0.1 brings the time to 0.5, when the result
            // decides.
            result.UpdateState(0.4f);
            Assert.Null(machine.Next);
            result.UpdateState(0.1f);
            Assert.Equal(answer != null, screen.gameObject.activeInHierarchy);
            if (answer != null)
            {
                Assert.Null(machine.Next);
                // Clicking yes marks the machine revived, while no leaves it unrevived.
                Command("click Canvas/UI_Reborn/" + answer.name);
                Assert.Equal(answer == yes, machine.reborned);
            }
            result.ExitState();
            return machine.Next;
        }
        try
        {
            // With interstitials off the result goes straight to the end, carrying the 12 seconds
            // played.
            Assert.Equal(12f, Get(Assert.IsType<State_GameEnd>(Result("0", 1, false)), "useTime"));
            Assert.IsType<State_GameEnd>(Result("1", 0, false));
            Assert.IsType<State_GameEnd>(Result("1", 1, true)); // revived once already
            // Yes leads to a revive state that keeps the time-out flag given to the result.
            Assert.True((bool)Get(Assert.IsType<State_GameReBorn>(Result("1", 1, false, yes)), "timeOut"));
            Assert.IsType<State_GameEnd>(Result("1", 1, false, no));
        }
        finally
        {
            AndroidSDK.INTERSTITIAL = interstitial;
            GameDefine.Reborn = reborn;
        }
    }

    [Fact]
    public void GamePlay_CountsDownUntilWon_AddsNinetySecondsALevel_AndLeavesOnTimeOutOrFailure()
    {
        InScene(() =>
        {
            Machine machine = Machine.New();
            machine.rule = new GameRule();
            var play = new State_GamePlay();
            play.EnterState(machine);
            UI_GamePlay ui = UI_GamePlay.instance;
            var player = (PlayerHole)GameMain.Instance.Player;
            // The clock starts at 180 and each update takes its step off: 180 - 0.5 = 179.5.
            Assert.Equal(180f, ui.timeCount);
            play.UpdateState(0.5f);
            Assert.Equal(179.5f, ui.timeCount);
            player.isEatAll = true; // won: the clock stops
            play.UpdateState(1);
            Assert.Equal(179.5f, ui.timeCount);
            // Continuing adds 90 seconds: 179.5 + 90 = 269.5, saved with level 2.
            Call(play, "NextLevel"); // Continue on the win screen
            Assert.Equal((269.5f, 269.5f, 2), (ui.timeCount, GameSave.Instance.Save_Time, GameSave.Instance.Save_LV));

            ui.timeCount = 0.25f;
            // Taking 0.5 off 0.25 runs the clock out, so play asks for the result state with the
            // time-out flag set.
            play.UpdateState(0.5f);
            var timeOut = Assert.IsType<State_GameResult>(machine.Next);
            Assert.Equal((1f, true), ((float)Get(timeOut, "useTime"), (bool)Get(timeOut, "timeOut"))); // the time it ran

            machine.Next = null;
            ui.timeCount = 30;
            // With time left and the player failed, the result comes without the time-out flag,
            // and 30 - 0.5 = 29.5 is saved.
            player.gameFailed = true;
            play.UpdateState(0.5f);
            Assert.False((bool)Get(Assert.IsType<State_GameResult>(machine.Next), "timeOut"));
            Assert.Equal(29.5f, GameSave.Instance.Save_Time); // kept for the revive

            int over = 0;
            machine.onStateOver = () => over++;
            Call(play, "GoLobby"); // the lobby button leaves through ExitState too
            Delegate shows = (Delegate)Get(GameSave.Instance, "CurrentScoreShow");
            Assert.Equal(1, over);
            // Leaving unhooks the HUD's and the rule's handlers from CurrentScoreShow.
            Assert.DoesNotContain(shows.GetInvocationList(), d => d.Target == ui || d.Target == machine.rule);
        });
    }

    [Fact]
    public void GameEnd_ListsEachRivalWithItsOwnScore_AndShowsOneAdAClickHoweverOftenItOpened()
    {
        string interstitial = AndroidSDK.INTERSTITIAL;
        InScene(() =>
        {
            var sizes = new Dictionary<string, int>();
            int size = 40;
            foreach (AIHole rival in GameMain.Instance.enemys)
            {
                rival.Size = size; // largest first
                // Sizes 40, 30, 20 and so on, keyed by rival name for matching rows.
                sizes[rival.GetName().text] = size;
                size -= 10;
            }
            ((PlayerHole)GameMain.Instance.Player).gameFailed = true;
            var end = (UI_GameEnd)UIManager.Instance.GetUI("UI_GameEnd");
            // The screen is opened, closed and opened again, so rows or click handlers added on
            // opening would otherwise be counted twice.
            end.Init(null, 12);
            end.UIGameEndExit();
            end.Init(null, 12); // shown a second time
            var rows = end.transform.Find("Rivals").Cast<Transform>().Where(row => row.gameObject.activeSelf).ToList();
            Assert.Equal(sizes.Count, rows.Count);
            foreach (Transform row in rows)
                Assert.Equal(sizes[row.Find("Name").GetComponent<Text>().text] * 2 + GameSave.Instance.CurrentScore + "", row.Find("Score").GetComponent<Text>().text);

            AndroidSDK.INTERSTITIAL = "1";
            try
            {
                // One click on Video shows one interstitial although the screen was opened twice.
                Assert.Equal(1, Count(Log(() => Command("click Canvas/UI_GameEnd/Video")), "ShowInterstitialAd"));
            }
            finally
            {
                AndroidSDK.INTERSTITIAL = interstitial;
            }
            // Closes the screen again before the scene is cleared.
            end.UIGameEndExit();
        });
    }

    [Fact]
    public void TimeTexts_GameEndShowsHoursMinutesSeconds_TheHudMinutesSecondsHundredths()
    {
        UI_GameEnd end = Root("UI_GameEnd", typeof(UI_GameEnd)).GetComponent<UI_GameEnd>();
        foreach (string path in new[] { "Title", "Time/Text", "Faild/Text" }) Add<Text>(end.transform, path);
        Text played = Add<Text>(end.transform, "Time/Time");
        Set(end, "Share", Add<Button>(end.transform, "Share"));
        Set(end, "Rate", Add<Button>(end.transform, "Rate"));
        end.gameObject.SetActive(true);
        string Played(float seconds)
        {
            // RunningTime writes hours:minutes:seconds of whole seconds: 3725.9 is 1 h 2 min 5 s
            // with the fraction dropped, 3599.99 is 00:59:59, and 93600 is 26 hours, not wrapped
            // at a day.
            Call(end, "RunningTime", seconds);
            return played.text;
        }
        Assert.Equal(new[] { "01:02:05", "00:59:59", "26:00:00" }, new[] { 3725.9f, 3599.99f, 93600f }.Select(Played));

        UI_GamePlay hud = Root("UI_GamePlay", typeof(UI_GamePlay)).GetComponent<UI_GamePlay>();
        Add<Button>(hud.transform, "Addtime");
        Add<Button>(hud.transform, "Pause");
        Set(hud, "addScore", Add<Text>(hud.transform, "AddScore"));
        Text left = Add<Text>(hud.transform, "GameInfo/GameTime");
        hud.gameObject.SetActive(true);
        string Left(float seconds)
        {
            // TimeCountText writes minutes:seconds:hundredths with fractions dropped, so 75.437 is
            // 1 minute 15 seconds and 43 hundredths, 59.999 gives 00:59:99 and 0.05 gives
            // 00:00:05; it also sets the given colour.
            hud.TimeCountText(seconds, Color.red);
            return left.text;
        }
        Assert.Equal(new[] { "01:15:43", "00:59:99", "10:00:00", "00:00:05" }, new[] { 75.437f, 59.999f, 600f, 0.05f }.Select(Left));
        Assert.Equal(Color.red, left.color);
    }

    [Fact]
    public void OnlineParameters_TakeEachGivenValue_AndAnEmptyValueKeepsTheDefault()
    {
        string file = Path.Combine(Path.GetTempPath(), "holes-params-" + Guid.NewGuid().ToString("N") + ".txt");
        // One key=value per line; the empty values check that a missing value leaves the default.
        File.WriteAllLines(file, new[] { "Interstitial=1", "TimeRange=", "RateTitleEN=", "RateCount=5", "Score_Best=", "PlayerTime=60", "Reborn=", "Countdown=3" });
        // Every value the file could change is saved first and restored in finally, since these
        // statics are shared with other facts.
        string interstitial = AndroidSDK.INTERSTITIAL, range = AndroidSDK.TIME_RANGE, title = AndroidSDK.RateTitleEN;
        int rateCount = GameDefine.RateCount, reborn = GameDefine.Reborn;
        float best = GameDefine.Score_Best, time = GameDefine.PlayerTime, countdown = GameDefine.REBORN_TIME;
        // The parameters file is named by this environment variable and read when AndroidSDK
        // starts.
        Environment.SetEnvironmentVariable("GAME_PARAMS_FILE", file);
        try
        {
            Root("AndroidSDK", typeof(ZYTools), typeof(AndroidSDK)).SetActive(true);
            PlayerLoop.Frames(0.1f); // the reply comes a frame later
            Assert.Equal(("1", range, title), (AndroidSDK.INTERSTITIAL, AndroidSDK.TIME_RANGE, AndroidSDK.RateTitleEN));
            // RateCount takes 5 while Reborn keeps its default; Countdown feeds REBORN_TIME with
            // 3.
            Assert.Equal((5, reborn), (GameDefine.RateCount, GameDefine.Reborn));
            Assert.Equal((60f, best, 3f), (GameDefine.PlayerTime, GameDefine.Score_Best, GameDefine.REBORN_TIME)); // read past the empty ones
        }
        finally
        {
            // The variable is cleared so later AndroidSDK objects do not look for this file.
            Environment.SetEnvironmentVariable("GAME_PARAMS_FILE", null);
            File.Delete(file);
            AndroidSDK.INTERSTITIAL = interstitial;
            AndroidSDK.TIME_RANGE = range;
            AndroidSDK.RateTitleEN = title;
            GameDefine.RateCount = rateCount;
            GameDefine.Reborn = reborn;
            GameDefine.Score_Best = best;
            GameDefine.PlayerTime = time;
            GameDefine.REBORN_TIME = countdown;
        }
    }
}

/*
 * Checks the toolkit's components in the Toolkit scene: the timed scene event and its actions,
 * global variables and switches, tile maps, the parallax renderer, the pool, the FPS display and
 * camera fade, SmoothRandom, Map and sprite renderer info. Health reads the MaxPlayerHealth global
 * that several actions change, and Seconds is the Track's progress times 6, so a full track lasts
 * six seconds. Make and Generic build components on new objects at runtime, set up as a scene's
 * inspector would, so tests can add actions beside the scene's own.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using ZenvaTix;
using ZenvaTix.Events;
using ZenvaTix.Events.Actions;
using ZenvaTix.Events.Animations;
using ZenvaTix.Events.Globals;
using ZenvaTix.Level;
using ZenvaTix.Other;
using ZenvaTix.Plugins;
using ZenvaTix.Utils;

public class ToolkitPartsTests
{
    static float Health
    {
        get { return GlobalVariables.Get(GlobalVariable.MaxPlayerHealth); }
    }

    static float Seconds
    {
        get { return Game.Get<Track>("Track").Progress * 6; }
    }

    static T Make<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// A generic action whose handler is task, as an inspector would wire it.
    /// </summary>
    public static GenericAction Generic(string name, UnityAction task)
    {
        var action = Make<GenericAction>(name);
        // A new UnityEvent holding only task means invoking Tasks runs just this listener.
        action.Tasks = new UnityEvent();
        action.Tasks.AddListener(task);
        return action;
    }

    [Fact]
    public void TheSceneEventRequestsItsActionsAtTheirTimes()
    {
        var game = new Game("Toolkit");
        var health = Health;
        var wall = GlobalSwitches.Get(GlobalSwitch.DESTROYED_WALL_1);
        // By 0.52 s the first action has added 3 to MaxPlayerHealth.
        game.Until(() => Seconds >= 0.52f);
        Assert.Equal(health + 3, Health);
        game.Until(() => Seconds >= 1.52f);
        Assert.InRange(Health, health + 3, health + 4);
        // By 1.52 s one of two outcomes holds: health up by 4 with the wall switch flipped, or up
        // by 3 with it unchanged, so the extra point and the flip go together.
        Assert.Equal(Health == health + 4 ? !wall : wall, GlobalSwitches.Get(GlobalSwitch.DESTROYED_WALL_1));
        // The crate sits at (-5, -2) at 1.52 s and has moved to (5, -2) by 3.02 s.
        Assert.Equal(new Vector3(-5, -2, 0), Game.Get<Transform>("Crate").position);
        game.Until(() => Seconds >= 3.02f);
        Assert.Equal(new Vector3(5, -2, 0), Game.Get<Transform>("Crate").position);
        // A coin appears between 3.02 s and 4.54 s.
        Assert.Null(GameObject.Find("Coin(Clone)"));
        game.Until(() => Seconds >= 4.54f);
        Assert.NotNull(GameObject.Find("Coin(Clone)"));
        health = Health;
        // Once the track loops back round, the first action adds 3 again, so it is requested on
        // every loop.
        game.Until(() => Seconds >= 0.52f && Seconds < 1);
        Assert.Equal(health + 3, Health);
        // The Status text shows both globals in this format.
        Assert.Equal("DESTROYED_WALL_1 " + GlobalSwitches.Get(GlobalSwitch.DESTROYED_WALL_1) + ", MaxPlayerHealth " + Health, Game.Get<UnityEngine.UI.Text>("Status").text);
    }

    [Fact]
    public void ActionsExecuteOncePerRequestOrEveryFrameWhenAutomatic()
    {
        var game = new Game("Toolkit");
        var count = 0;
        var action = Generic("Counter", () => count++);
        // The action does nothing until requested; two requests before a frame still run the task
        // once.
        game.Do("3");
        Assert.Equal(0, count);
        action.Request();
        action.Request();
        game.Do("3");
        Assert.Equal(1, count);
        // Automatic runs it every frame: 3 more frames take count from 1 to 4.
        action.Automatic = true;
        game.Do("3");
        Assert.Equal(4, count);

        var runOnce = Make<RunOnceAction>("Once");
        var repeat = Make<RepeatAction>("Repeat");
        repeat.Items = new Requestable[] { action, action };
        runOnce.Items = new Requestable[] { repeat };
        action.Automatic = false;
        count = 0;
        // RunOnce ignores the second Execute; after Invalidate a further Execute adds the same 6
        // again, reaching 12.
        runOnce.Execute();
        runOnce.Execute();
        game.Do("2");
        Assert.Equal(6, count);
        runOnce.Invalidate();
        runOnce.Execute();
        game.Do("2");
        Assert.Equal(12, count);

        var request = Make<RequestAction>("Request");
        request.Items = new Requestable[] { action };
        // RequestAction requests its action once, adding one count.
        request.Execute();
        game.Do("2");
        Assert.Equal(13, count);
    }

    [Fact]
    public void GlobalVariableActionsApplyEachOperation()
    {
        new Game("Toolkit");
        var action = Make<GlobalVariableAction>("Variable");
        // Each row is an operation, its value and the MaxPlayerHealth expected after it, each
        // applied to the last result: 10 + 4 = 14, 14 - 4 = 10, 10 × 3 = 30, 30 / 4 = 7.5, 7.5 mod
        // 2 = 1.5, 1.5² = 2.25.
        var expected = new[]
        {
            (ArithmeticOperation.Set, 10f, 10f), (ArithmeticOperation.Add, 4f, 14f), (ArithmeticOperation.Subtract, 4f, 10f),
            (ArithmeticOperation.Multiply, 3f, 30f), (ArithmeticOperation.Divide, 4f, 7.5f), (ArithmeticOperation.Mod, 2f, 1.5f),
            (ArithmeticOperation.ToThePowerOf, 2f, 2.25f),
        };
        foreach (var (operation, value, result) in expected)
        {
            action.Operation = operation;
            action.Value = value;
            action.Execute();
            Assert.Equal(result, Health);
        }
    }

    [Fact]
    public void SwitchRandomAndWarpActionsDoTheirTasks()
    {
        var game = new Game("Toolkit");
        var toggle = Make<GlobalSwitchAction>("Switch");
        // Activate sets the switch, Toggle flips it off and then back on, and Deactivate turns it
        // off again.
        var task = new GlobalSwitchActionItem { Switch = GlobalSwitch.DESTROYED_WALL_1, Task = GlobalSwitchActionTask.Activate };
        toggle.Items = new[] { task };
        toggle.Execute();
        Assert.True(GlobalSwitches.Get(GlobalSwitch.DESTROYED_WALL_1));
        task.Task = GlobalSwitchActionTask.Toggle;
        toggle.Items = new[] { task };
        toggle.Execute();
        Assert.False(GlobalSwitches.Get(GlobalSwitch.DESTROYED_WALL_1));
        toggle.Execute();
        task.Task = GlobalSwitchActionTask.Deactivate;
        toggle.Items = new[] { task };
        toggle.Execute();
        Assert.False(GlobalSwitches.Get(GlobalSwitch.DESTROYED_WALL_1));

        var count = 0;
        var never = Generic("Never", () => count += 100);
        var always = Generic("Always", () => count++);
        var random = Make<RandomAction>("Random");
        // Probabilities 0 and 1 fix the choice: ten runs add 1 each and never 100.
        random.Items = new[]
        {
            new RandomActionItem { Probability = 0, Requestables = new Requestable[] { never } },
            new RandomActionItem { Probability = 1, Requestables = new Requestable[] { always } },
        };
        for (int i = 0; i < 10; i++)
        {
            random.Execute();
            game.Do("1");
        }
        Assert.Equal(10, count);

        var warp = Make<WarpAction>("Warp");
        var from = new GameObject("From").transform;
        var to = new GameObject("To").transform;
        to.position = new Vector3(3, 4, 0);
        warp.Items = new[] { new WarpActionItem { From = from, To = to } };
        // Warp moves From to To's position.
        warp.Execute();
        Assert.Equal(new Vector3(3, 4, 0), from.position);
    }

    [Fact]
    public void TheSceneTileMapIsBakedIntoMergedCollidersAndTilesOnScreen()
    {
        var game = new Game("Toolkit");
        var map = Game.Get<TileMap>("TileMap");
        // The scene's 10 by 3 map is baked, its cells merged into two BoxCollider2Ds: one 10 by 1
        // and one 1 by 2 at (-5, -3).
        Assert.True(map.IsBaked);
        Assert.Equal((10, 3), (map.Width, map.Height));
        Assert.Equal("stone", map.Data[3, 1].name);
        Assert.Equal("cloud", map.Data[7, 2].name);
        Assert.Null(map.Data[0, 2]);
        Assert.Equal(new[] { new Vector2(10, 1), new Vector2(1, 2) }, map.GetComponentsInChildren<BoxCollider2D>().Select(b => b.size));
        Assert.Equal(new Vector3(-5, -3, 0), map.GetComponentsInChildren<BoxCollider2D>()[1].transform.position);

        var stones = UnityEngine.Object.FindObjectsOfType<Tile>().Where(t => t.SpriteRenderer.sprite != null && t.SpriteRenderer.sprite.name == "stone");
        // The stone tiles on screen sit at (-5, -3) and (-5, -2), the column the 1 by 2 collider
        // covers, and 12 tiles show a sprite other than cloud.
        Assert.Equal(new[] { new Vector3(-5, -3, 0), new Vector3(-5, -2, 0) }, stones.Select(t => t.transform.position).OrderBy(p => p.y));
        Assert.Equal(12, UnityEngine.Object.FindObjectsOfType<Tile>().Count(t => t.SpriteRenderer.sprite != null && t.SpriteRenderer.sprite.name != "cloud"));

        // Unbaking leaves 13 sprite renderers under the map, and baking again keeps 13.
        map.Unbake();
        Assert.False(map.IsBaked);
        Assert.Equal(13, map.GetComponentsInChildren<SpriteRenderer>().Length);
        map.Bake(false);
        // BakedData is flat and indexed x + y × Width, so cell (3, 1) is entry 3 + 1 × 10 = 13.
        Assert.Equal("stone", map.BakedData[3 + 1 * 10].name);
        Assert.Equal(13, map.GetComponentsInChildren<SpriteRenderer>().Length);
    }

    [Fact]
    public void TileMapEditingPaintsErasesIndexesAndConvertsPositions()
    {
        new Game("Toolkit");
        var go = new GameObject("Map");
        go.SetActive(false);
        // The map is built on an inactive object at (1, 1) and marked Initialized directly.
        go.transform.position = new Vector3(1, 1, 0);
        var map = go.AddComponent<TileMap>();
        map.Initialized = true;
        var sprite = new Sprite("tile");
        map.EditorSetTileAt(-1, 0, sprite);
        map.EditorSetTileAt(2, 3, sprite);
        // Painting at (-1, 0) and (2, 3) grows the bounds to cover both tiles.
        Assert.Equal((-1, 0, 2, 3), (map.Left, map.Bottom, map.Right, map.Top));
        // TileToWorld(2, 3) gives (1.64, 1.96) from the origin (1, 1), at 0.32 units per tile: 2 ×
        // 0.32 = 0.64, 3 × 0.32 = 0.96.
        Assert.Equal(new Vector3(1.64f, 1.96f, 0), map.TileToWorld(2, 3));
        map.EditorEraseTileAt(2, 3);
        // Erasing (2, 3) shrinks the bounds back to the one tile left.
        Assert.Equal((-1, 0, -1, 0), (map.Left, map.Bottom, map.Right, map.Top));
        map.EditorData.Clear();
        map.EditorIndexTiles();
        // EditorIndexTiles rebuilds EditorData after it was cleared, so EditorData[0][-1] again
        // holds the painted sprite.
        Assert.Same(sprite, map.EditorData[0][-1].sprite);

        int x, y;
        // World (1.5, 1.1) lies 0.5 and 0.1 from the origin, i.e. 1.56 and 0.31 tiles, which round
        // to tile (2, 0).
        map.WorldToTile(new Vector3(1.5f, 1.1f, 0), out x, out y);
        Assert.Equal((2, 0), (x, y));
        var camera = Game.Get<Camera>("Main Camera");
        // A screen point 48 pixels right of (320, 180) becomes tile (1, -4) through the main
        // camera.
        map.MouseCursorToTile(new Vector3(320 + 32 * 1.5f, 180, 0), camera, out x, out y);
        Assert.Equal((1, -4), (x, y));
    }

    [Fact]
    public void TheParallaxQuadAndItsTilingFollowTheTextureScaleAndOffset()
    {
        var game = new Game("Toolkit");
        var background = Game.Get<ParallaxRenderer>("Background");
        var mesh = background.GetComponent<MeshFilter>().sharedMesh;
        var material = background.GetComponent<MeshRenderer>().sharedMaterial;
        // The quad is 8 by 4 around its pivot, and the texture scale is that size divided by 64:
        // 4/64 by 2/64.
        Assert.Equal(new Vector3(-4, -2, 0), mesh.vertices[0]);
        Assert.Equal(new Vector3(4, 2, 0), mesh.vertices[3]);
        Assert.Equal(new Vector2(4 / 64f, 2 / 64f), material.mainTextureScale);
        Assert.Equal(new Vector2(6, 10), background.pixelOffset);
        Assert.Equal(new Vector2(0.03125f, 0.125f), material.mainTextureOffset);
        Assert.Equal(new Color(0.8f, 0.9f, 1, 1), material.color);
        Assert.Equal(1, material.floats["PixelSnap"]);

        // The changes apply on the next frame: with the pivot at zero vertex 0 sits at the origin
        // and the texture offset becomes minus pixelOffset over 64.
        background.pivot = Vector2.zero;
        background.pixelSnap = false;
        background.color = Color.white;
        game.Do("1");
        Assert.Equal(new Vector3(0, 0, 0), mesh.vertices[0]);
        Assert.Equal(new Vector2(-6 / 64f, -10 / 64f), material.mainTextureOffset);
        Assert.Equal(0, material.floats["PixelSnap"]);
        Assert.Equal(Color.white, material.color);

        // A renderer that picked up another's mesh and material leaves them when it goes; the
        // one that made them takes them along.
        var other = new GameObject("Other");
        other.AddComponent<MeshFilter>().sharedMesh = mesh;
        other.AddComponent<MeshRenderer>().sharedMaterial = material;
        other.AddComponent<ParallaxRenderer>();
        game.Do("1");
        UnityEngine.Object.Destroy(other);
        game.Do("1");
        // Unity's bool conversion shows that destroying Other kept the shared mesh and material.
        Assert.True(mesh && material);
        UnityEngine.Object.Destroy(background.gameObject);
        game.Do("1");
        // Destroying the background takes both along with it.
        Assert.False(mesh || material);
    }

    /// <summary>
    /// Records the pool and index a PoolManager hands over through SetSource, so the pool test can
    /// check them.
    /// </summary>
    sealed class Pooled : MonoBehaviour, IPoolObject
    {
        public PoolManager PoolManager { get; private set; }
        public int ItemIndex { get; private set; }

        public void SetSource(PoolManager poolManager, int index)
        {
            PoolManager = poolManager;
            ItemIndex = index;
        }

        public void Vanish()
        {
        }
    }

    [Fact]
    public void ThePoolPrewarmsPopsPushesAndTellsPoolObjectsTheirSource()
    {
        var game = new Game("Toolkit");
        var pool = Game.Get<PoolManager>("Pool");
        // Reflection reads the private _Stacks field to see item 0's stack of inactive instances,
        // two of them prewarmed.
        var stack = ((System.Collections.Generic.Stack<GameObject>[])typeof(PoolManager).GetField("_Stacks", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(pool))[0];
        Assert.Equal(2, stack.Count);
        Assert.False(stack.Peek().activeSelf);
        // Pop hands out active objects hidden in the hierarchy, and with the stack empty it still
        // returns an active object.
        var first = pool.Pop(0);
        var second = pool.Pop(0);
        Assert.True(first.activeSelf && second.activeSelf && first != second);
        Assert.Equal(HideFlags.HideInHierarchy, first.hideFlags);
        Assert.Empty(stack);
        Assert.True(pool.Pop(0).activeSelf);
        // Push deactivates the object and puts it back; as a stack is last in, first out, the next
        // Pop returns that same object.
        pool.Push(0, first);
        Assert.False(first.activeSelf);
        Assert.Same(first, pool.Pop(0));

        var prefab = Engine.CreatePrefab("Pooled");
        prefab.AddComponent<Pooled>();
        var other = Make<PoolManager>("Other");
        // An empty first item puts the prefab at index 1, which the pooled component must report
        // back.
        other.Items = new[] { new PoolManagerItem(), new PoolManagerItem { Prefab = prefab, Quantity = 1 } };
        game.Do("1");
        GameObject popped;
        Pooled component;
        // This overload returns both the object and its Pooled component, whose SetSource got this
        // pool and index 1.
        other.Pop(1, out popped, out component);
        Assert.Same(other, component.PoolManager);
        Assert.Equal(1, component.ItemIndex);
        Assert.True(popped.activeSelf);
    }

    [Fact]
    public void TheFpsDisplaySmoothsTheFrameTimeAndTheCameraFadesTheScreen()
    {
        var game = new Game("Toolkit");
        // At load the camera fade draws a texture tinted black with alpha starting at 0.8.
        Assert.Contains(GUI.drawn, line => line.StartsWith("texture white RGBA(0.000, 0.000, 0.000, 0.8"));
        game.Do("1");
        // After one frame the FPS label shows milliseconds to one decimal and whole fps.
        Assert.Matches(@"^label \d+\.\d ms \(\d+ fps\)$", GUI.drawn.Single(line => line.StartsWith("label")));
        // After 200 frames the smoothed time settles at 20 ms, 1000 / 20 = 50 fps, and the fade
        // has ended, so no texture is drawn.
        game.Do("200");
        Assert.Contains("label 20.0 ms (50 fps)", GUI.drawn);
        Assert.DoesNotContain(GUI.drawn, line => line.StartsWith("texture"));
    }

    [Fact]
    public void SmoothRandomStaysWithinOneAndChangesSmoothly()
    {
        var game = new Game("Toolkit");
        // Over 300 frames each component of GetVector3(100) stays in [-1, 1] and moves by less
        // than 0.1 per frame, yet ends away from where it started.
        var previous = SmoothRandom.GetVector3(100);
        var seen = previous;
        for (int i = 0; i < 300; i++)
        {
            game.Do("1");
            var value = SmoothRandom.GetVector3(100);
            foreach (var (now, before) in new[] { (value.x, previous.x), (value.y, previous.y), (value.z, previous.z) })
            {
                Assert.InRange(now, -1, 1);
                Assert.True(Math.Abs(now - before) < 0.1f);
            }
            Assert.InRange(SmoothRandom.Get(100), -1, 1);
            previous = value;
        }
        Assert.NotEqual(seen, previous);
    }

    [Fact]
    public void MapsIndexRowsExpandToFitAndResizeFromTheCorner()
    {
        // Map is row-major: in a 3 by 2 map cell (1, 1) is flat index 1 + 1 × 3 = 4.
        var map = new Map<int>(3, 2);
        map[1, 1] = 5;
        Assert.Equal(5, map[4]);
        // An array whose length isn't width times height is refused.
        Assert.Throws<ArgumentException>(() => new Map<int>(2, 2, new int[3]));

        int xGrowth, yGrowth;
        // Expanding to x = -2 adds 2 columns on the left, reported as xGrowth -2, so the old cell
        // (1, 1) moves to (3, 1).
        Map<int>.ExpandIfOutOfBounds(ref map, -2, 0, out xGrowth, out yGrowth);
        Assert.Equal((-2, 0, 5, 2), (xGrowth, yGrowth, map.Width, map.Height));
        Assert.Equal(5, map[3, 1]);
        // Expanding to (6, 3) adds 2 columns on the right and 2 rows on top, 5 to 7 wide and 2 to
        // 4 high, leaving existing cells in place.
        Map<int>.ExpandIfOutOfBounds(ref map, 6, 3, out xGrowth, out yGrowth);
        Assert.Equal((2, 2, 7, 4), (xGrowth, yGrowth, map.Width, map.Height));
        Assert.Equal(5, map[3, 1]);

        // Resize keeps cells from the (0, 0) corner: a 4 by 1 result has 4 cells and no row 1, so
        // (3, 0) is 0; with two rows (3, 1) keeps its 5.
        var resized = Map<int>.Resize(map, 4, 1);
        Assert.Equal(4, resized.Length);
        Assert.Equal(0, resized[3, 0]);
        Assert.Equal(5, Map<int>.Resize(map, 4, 2)[3, 1]);
    }

    [Fact]
    public void ASpriteRendererLookIsStoredAndPutBack()
    {
        new Game("Toolkit");
        var renderer = Game.Get<SpriteRenderer>("Box");
        // GetInfo stores the sprite and color, and SetInfo puts both back after they were changed.
        var look = renderer.GetInfo();
        renderer.sprite = new Sprite("other");
        renderer.color = new Color(0, 1, 0, 1);
        renderer.SetInfo(look);
        Assert.Equal("box", renderer.sprite.name);
        Assert.Equal(look.Color, renderer.color);
    }
}

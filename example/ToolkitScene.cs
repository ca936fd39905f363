/*
 * Builds a showcase scene for the toolkit components. It sets up a camera with a fade target and a
 * muted music source, objects for clips to move, tint and spin, and a canvas. Clips are wired to
 * listeners that write into those objects, while a PlayableEvent fires a chain of actions touching
 * global variables, a switch, a pool and a warp. A tile map with collision and a parallax
 * background complete the scene.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ZenvaTix;
using ZenvaTix.Events;
using ZenvaTix.Events.Actions;
using ZenvaTix.Events.Animations;
using ZenvaTix.Events.Globals;
using ZenvaTix.Level;
using ZenvaTix.Other;
using ZenvaTix.Plugins;
using ZenvaTix.Utils;

namespace Example
{
    /// <summary>
    /// "Toolkit": the components under src/ZenvaTix wired as a level designer would. The
    /// Director repeats a 6 second Track: a Sequence of clips (0-2 s), a timelined clip (2-4 s),
    /// a delay (4-5 s) and a zoom on a custom curve (5-6 s); a PlayableEvent on the Track
    /// requests actions at 0.5, 1.5, 3 and 4.5 s.
    /// </summary>
    public static partial class Scenes
    {
        static void Toolkit()
        {
            var camera = Make("Main Camera", 0, 0, null, "MainCamera");
            camera.transform.localPosition = new Vector3(0, 0, -10);
            var camera2D = camera.AddComponent<Camera2D>();
            // 32 is also the Zoom clip's starting value.
            camera2D.PixelsToUnits = 32;
            camera.AddComponent<FPSDisplay>();
            var music = camera.AddComponent<AudioSource>();
            music.clip = Sound("music");
            // Stays silent until the Volume clip raises it to 1, with QuadraticIn making the rise
            // start slowly.
            music.volume = 0;

            var box = Make("Box", -3, 2);
            var boxRenderer = Look(box, "box");
            // The box renderer's starting state is captured here, before any clip runs, and
            // written back by the Reset action.
            var look = boxRenderer.GetInfo();
            var marker = Make("Marker", 0, 3);
            var crate = Make("Crate", -5, -2);
            var shaker = Make("Shaker");
            var canvas = Make("Canvas");
            var title = Ui<Text>("Title", canvas.transform, "Toolkit");
            var panel = Ui<Image>("Panel", canvas.transform);
            var status = Ui<Text>("Status", canvas.transform);

            var volume = Clip<FloatFromToClip>("Volume", Listener<AudioSourceVolumeListener>(l => l.AudioSource = music));
            volume.Easing = Easing.QuadraticIn;
            volume.From = 0;
            volume.To = 1;
            volume.Length = 2;
            // Fade gets no Length, unlike Volume, Move and Drift.
            var fade = Clip<ColorFromToClip>("Fade", Listener<Camera2DFadeColorListener>(l => l.Target = camera2D));
            fade.Easing = Easing.CubicOut;
            fade.From = new Color(0, 0, 0, 1);
            fade.To = new Color(0, 0, 0, 0);
            var move = Clip<TransformPositionFromToClip>("Move", Listener<TransformPositionListener>(l => l.Target = box.transform));
            move.Easing = Easing.SineInOut;
            // Move's endpoints are marker objects at (-3, 2) and (3, 2), not vectors as in Drift.
            move.From = Make("Move From", -3, 2).transform;
            move.To = Make("Move To", 3, 2).transform;
            move.Length = 2;
            var drift = Clip<Vector3FromToClip>("Drift", Listener<TransformPositionListener>(l => l.Target = marker.transform));
            drift.Easing = Easing.BounceOut;
            drift.From = new Vector3(0, 3, 0);
            drift.To = new Vector3(0, 5, 0);
            drift.Length = 2;
            // One clip feeds three listeners, so the panel, the box's sprite and the title take
            // the same colour. Its keys at 0, 1 and 2 are white, red and blue.
            var tint = Clip<ColorTimelinedClip>("Tint",
                Listener<ImageColorListener>(l => l.Images = new[] { panel }),
                Listener<SpriteRendererColorListener>(l => l.Target = boxRenderer),
                Listener<TextColorListener>(l => l.Text = title));
            Key<ColorKeyframe>(tint, 0).Color = Color.white;
            Key<ColorKeyframe>(tint, 1).Color = new Color(1, 0, 0, 1);
            Key<ColorKeyframe>(tint, 2).Color = new Color(0, 0, 1, 1);
            var spin = Clip<TransformRotationTimelinedClip>("Spin", Listener<TransformRotationListener>(l => l.Target = box.transform));
            // The first key keeps its default rotation; the next two turn to 90 and 180 degrees
            // about z.
            Key<TransformKeyframe>(spin, 0);
            Key<TransformKeyframe>(spin, 1).transform.localRotation = Quaternion.Euler(0, 0, 90);
            Key<TransformKeyframe>(spin, 2).transform.localRotation = Quaternion.Euler(0, 0, 180);
            var speaker = Make("Speaker").AddComponent<AudioSource>();
            var pulse = Clip<FloatTimelinedClip>("Pulse", Listener<AudioSourceVolumeListener>(l => l.AudioSource = speaker));
            Key<FloatKeyframe>(pulse, 0).Value = 0;
            Key<FloatKeyframe>(pulse, 1).Value = 1;
            Key<FloatKeyframe>(pulse, 2).Value = 0.5f;
            var delay = Clip<DelayClip>("Delay");
            var zoom = Clip<FloatFromToClip>("Zoom", Listener<Camera2DPixelsToUnitsListener>(l => l.Target = camera2D));
            zoom.From = 32;
            zoom.To = 16;
            zoom.UseCustomEasing = true;
            // AnimationCurve.Linear(0, 0, 0.5, 1) rises from 0 to 1 over times 0 to 0.5, and
            // UseCustomEasing makes Zoom use it.
            zoom.CustomEasing = AnimationCurve.Linear(0, 0, 0.5f, 1);

            var sequence = Make("Sequence").AddComponent<Sequence>();
            // Sequence and Track both take Playable arrays, so a Sequence can sit in a Track
            // beside plain clips.
            sequence.Playables = new Playable[] { volume, fade, move, drift, tint, spin };
            var track = Make("Track").AddComponent<Track>();
            track.Playables = new Playable[] { sequence, pulse, delay, zoom };
            var director = Make("Director").AddComponent<Director>();
            director.Playable = track;
            director.LoopMode = LoopMode.Repeat;

            var pool = Make("Pool").AddComponent<PoolManager>();
            var coin = Prefab("Coin");
            Look(coin, "coin");
            // Two coins of one prefab; Spawn's Pop(0) takes from this first entry.
            pool.Items = new[] { new PoolManagerItem { Prefab = coin, Quantity = 2 } };

            var health = Action<GlobalVariableAction>("Health");
            health.Variable = GlobalVariable.MaxPlayerHealth;
            health.Operation = ArithmeticOperation.Add;
            // Each run adds 1 to MaxPlayerHealth.
            health.Value = 1;
            var repeat = Action<RepeatAction>("Repeat");
            repeat.Items = new Requestable[] { health };
            var runOnce = Action<RunOnceAction>("RunOnce");
            // RunOnce wraps Repeat, which wraps Health. Reset invalidates RunOnce, so the health
            // gain can happen again on a later loop.
            runOnce.Items = new Requestable[] { repeat };
            var toggle = Action<GlobalSwitchAction>("Switch");
            toggle.Items = new[] { new GlobalSwitchActionItem { Switch = GlobalSwitch.DESTROYED_WALL_1, Task = GlobalSwitchActionTask.Toggle } };
            var random = Action<RandomAction>("Random");
            // Health has probability 1 and the switch toggle has 0.5.
            random.Items = new[]
            {
                new RandomActionItem { Probability = 1, Requestables = new Requestable[] { health } },
                new RandomActionItem { Probability = 0.5f, Requestables = new Requestable[] { toggle } },
            };
            var warp = Action<WarpAction>("Warp");
            // From is the Crate at (-5, -2), and To is a new target at (5, -2).
            warp.Items = new[] { new WarpActionItem { From = crate.transform, To = Make("Warp Target", 5, -2).transform } };
            var spawn = Action<GenericAction>("Spawn");
            spawn.Tasks.AddListener(() => pool.Pop(0));
            var reset = Action<GenericAction>("Reset");
            reset.Tasks.AddListener(runOnce.Invalidate);
            reset.Tasks.AddListener(() => boxRenderer.SetInfo(look));
            var request = Action<RequestAction>("Request");
            // Requests both Spawn and Reset from a single event entry.
            request.Items = new Requestable[] { spawn, reset };
            var refresh = Action<GenericAction>("Refresh");
            // Refresh is set Automatic and is never listed in the PlayableEvent. Its tasks write
            // the switch and variable into Status and move Shaker to SmoothRandom.GetVector3(20).
            refresh.Automatic = true;
            refresh.Tasks.AddListener(() => status.text = GlobalSwitch.DESTROYED_WALL_1 + " " + GlobalSwitches.Get(GlobalSwitch.DESTROYED_WALL_1)
                + ", " + GlobalVariable.MaxPlayerHealth + " " + GlobalVariables.Get(GlobalVariable.MaxPlayerHealth));
            refresh.Tasks.AddListener(() => shaker.transform.localPosition = SmoothRandom.GetVector3(20));

            var events = track.gameObject.AddComponent<PlayableEvent>();
            events.Items = new[]
            {
                new PlayableEventItem { Time = 0.5f, Requestables = new Requestable[] { runOnce } },
                new PlayableEventItem { Time = 1.5f, Requestables = new Requestable[] { toggle, random } },
                new PlayableEventItem { Time = 3, Requestables = new Requestable[] { warp } },
                new PlayableEventItem { Time = 4.5f, Requestables = new Requestable[] { request } },
            };
            // The PlayableEvent is the Track's only listener.
            track.Listeners = new PlayableListener[] { events };

            var map = Make("TileMap", -8, -4).AddComponent<TileMap>();
            map.TileWidth = 32;
            map.TileHeight = 32;
            // Tiles are 32 px wide at 32 pixels per unit.
            map.PixelsToUnits = 32;
            map.Initialized = true;
            var grass = new Sprite("grass");
            var stone = new Sprite("stone");
            // Lays a grass floor across columns 0 to 9 of row 0.
            for (int x = 0; x < 10; x++)
            {
                map.EditorSetTileAt(x, 0, grass);
            }
            map.EditorSetTileAt(3, 1, stone);
            map.EditorSetTileAt(3, 2, stone);
            map.EditorSetTileAt(7, 2, new Sprite("cloud"));
            // The cloud is not in CollidableTiles, so only grass and stone tiles collide.
            map.gameObject.AddComponent<TileMapCollision>().CollidableTiles = new[] { grass, stone };
            map.gameObject.AddComponent<TileMapRenderer>().Material = new Material(Shader.Find("Sprites/Default"));

            var background = Make("Background", 0, 0).AddComponent<ParallaxRenderer>();
            background.transform.localScale = new Vector3(4, 2, 1);
            background.texture = new Texture2D(256, 128) { name = "sky" };
            background.pixelsToUnits = 32;
            background.pixelScale = new Vector2(64, 64);
            background.pixelOffset = new Vector2(70, 10);
            background.color = new Color(0.8f, 0.9f, 1, 1);
            background.pixelSnap = true;
        }

        /// <summary>
        /// Each listener is moved under its clip with its local position kept, so a clip's object
        /// holds all of its listeners.
        /// </summary>
        static T Clip<T>(string name, params PlayableListener[] listeners) where T : Playable
        {
            var clip = Make(name).AddComponent<T>();
            clip.Listeners = listeners;
            foreach (var listener in listeners)
            {
                listener.transform.SetParent(clip.transform, false);
            }
            return clip;
        }

        static T Listener<T>(System.Action<T> wire) where T : PlayableListener
        {
            // The object is named after the listener type, e.g. "TextColorListener".
            var listener = Make(typeof(T).Name).AddComponent<T>();
            // The callback sets the listener's target before the clip receives it.
            wire(listener);
            return listener;
        }

        static T Key<T>(Component clip, float time) where T : Component
        {
            var key = Make("Key " + time, 0, 0, clip.transform).AddComponent<T>();
            // T is only known to be a Component, so the key's public Time field is set by
            // reflection, and T must declare that field.
            typeof(T).GetField("Time").SetValue(key, time);
            return key;
        }

        static T Action<T>(string name) where T : ActionBase
        {
            var action = Make(name).AddComponent<T>();
            if (action is GenericAction generic)
            {
                // Each GenericAction gets a fresh UnityEvent, so the AddListener calls in Toolkit
                // have an event to add to.
                generic.Tasks = new UnityEvent();
            }
            return action;
        }
    }
}

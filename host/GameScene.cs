using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene the game's scripts expect: its objects with the real components from src/,
/// named, tagged and layered as the scripts look them up, and the prefabs they instantiate. Art
/// is a blank placeholder: a material or texture with only a name.
/// </summary>
public class GameScene
{
    public GameObject Camera;
    public GameObject StartPanel;
    public GameObject HudCanvas;
    public GameObject PausePanel;
    public GameObject GameOverCanvas;
    public Toggle SoundToggle;
    public Toggle PreviewToggle;
    public GameObject Player;
    public GameObject Gameplay;

    public static GameScene Build()
    {
        var scene = new GameScene();
        Engine.Loading = true;
        // The camera comes first, so DrawInputLine finds UserInput before the menu hides gameplay.
        scene.BuildCamera();
        GameObject logic = scene.BuildLogic();
        scene.BuildMenu();
        scene.BuildGameOver();
        scene.BuildGameplay(logic);
        Engine.EndLoading();
        return scene;
    }

    static GameObject Make(string name, GameObject parent = null, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(0, y, z);
        return go;
    }

    static Collider Box(GameObject go, float x, float y, float z, bool trigger = false)
    {
        var box = go.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>An object that a hazard or the player must meet: a box and a renderer.</summary>
    static GameObject Solid(string name, GameObject parent, float x, float y, float z, bool trigger = false)
    {
        var go = Make(name, parent);
        Box(go, x, y, z, trigger);
        go.AddComponent<Renderer>();
        return go;
    }

    static ParticleSystem Particles(GameObject go, float duration, bool loop = false)
    {
        var ps = go.AddComponent<ParticleSystem>();
        ps.duration = duration;
        ps.loop = loop;
        return ps;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Prefab(GameObject go, string tag = null)
    {
        if (tag != null) go.tag = tag;
        Engine.MakePrefab(go);
        return go;
    }

    /// <summary>A one-shot particle that removes itself.</summary>
    static GameObject OnceParticle(string name, float duration)
    {
        var go = Make(name);
        Particles(go, duration);
        go.AddComponent<ParticleAutoDestroy>();
        return Prefab(go, "OnceParticle");
    }

    static T Sound<T>(GameObject parent, string name, bool loop = false) where T : Component, new()
    {
        var go = Make(name, parent);
        go.AddComponent<AudioSource>().loop = loop;
        return go.AddComponent<T>();
    }

    void BuildCamera()
    {
        Camera = Make("CameraMainGamePlay");
        Camera.tag = "MainCamera";
        // 17 units in front of the play plane x = 0, looking down -x, so screen right is +z.
        Camera.transform.position = new Vector3(17, 23, 0);
        Camera.transform.rotation = Quaternion.Euler(0, -90, 0);
        var camera = Camera.AddComponent<UnityEngine.Camera>();
        Camera.AddComponent<FollowPlayer>().DampTime = 0.2f;
        Camera.AddComponent<DrawInputLine>();
        var aspect = Camera.AddComponent<AspectRatio>();
        aspect.Cameras = new[] { camera };
        aspect.Width = 480;
        aspect.Height = 800;
    }

    GameObject BuildLogic()
    {
        var logic = Make("Logic");
        logic.AddComponent<GameLogic>();
        var line = Solid("DefLine", null, 2, 0.5f, 1, true);
        line.layer = 10;
        Particles(Make("DefLineParticle", line), 1, true);
        logic.AddComponent<DefDrawLogic>().DefLine = Prefab(line, "DefLine");
        logic.AddComponent<FPS>();

        var sounds = Make("SoundLogic", logic).AddComponent<SoundLogic>();
        sounds.Coin = Sound<SoundEffect>(sounds.gameObject, "Coin");
        sounds.Nebula = Sound<SoundEffect>(sounds.gameObject, "Nebula", true);
        sounds.Jump = Sound<SoundEffect>(sounds.gameObject, "Jump");
        sounds.Landing = Sound<SoundEffect>(sounds.gameObject, "Landing");
        sounds.Line = Sound<SoundEffect>(sounds.gameObject, "Line");
        sounds.Column = Sound<SoundEffect>(sounds.gameObject, "Column");
        sounds.Mine = Sound<SoundEffect>(sounds.gameObject, "Mine");
        sounds.RockWarning = Sound<SoundEffect>(sounds.gameObject, "RockWarning");
        sounds.Button = Sound<SoundEffect>(sounds.gameObject, "Button");
        sounds.Die = Sound<SoundEffect>(sounds.gameObject, "Die");
        sounds.Explosion = Sound<SoundEffect>(sounds.gameObject, "Explosion");
        sounds.Warp = Sound<SoundEffect>(sounds.gameObject, "Warp");
        sounds.Sector = Sound<SoundEffect>(sounds.gameObject, "Sector", true);

        var music = Make("MusicLogic", logic).AddComponent<MusicLogic>();
        music.MenuMusic = Sound<MusicEffect>(music.gameObject, "MenuMusic", true);
        music.GameOverMusic = Sound<MusicEffect>(music.gameObject, "GameOverMusic", true);
        return logic;
    }

    void BuildMenu()
    {
        var menu = Make("Menu").AddComponent<MenuLogic>();
        var canvas = Make("MenuCanvas", menu.gameObject);
        menu.UI = canvas.AddComponent<Canvas>();
        StartPanel = menu.StartPanel = Make("StartPanel", canvas);
        Label("Title", StartPanel, "TAP TO CLIMB");
        menu.AboutPanel = Make("AboutPanel", canvas);
        Label("AboutText", menu.AboutPanel, "ABOUT");
        SoundToggle = Make("SoundToggle", StartPanel).AddComponent<Toggle>();
        SoundToggle.gameObject.AddComponent<global::SoundToggle>();
        PreviewToggle = Make("JumpPreviewToggle", StartPanel).AddComponent<Toggle>();
        PreviewToggle.gameObject.AddComponent<JumpPreviewToggle>();
    }

    void BuildGameOver()
    {
        var over = Make("GameOver").AddComponent<GameOverLogic>();
        GameOverCanvas = Make("GameOverCanvas", over.gameObject);
        over.UI = GameOverCanvas.AddComponent<Canvas>();
        over.SectorText = Label("SectorText", GameOverCanvas);
        over.StarCountText = Label("StarCountText", GameOverCanvas);
        over.TimeCountText = Label("TimeCountText", GameOverCanvas);
        over.StarBonusText = Label("StarBonusText", GameOverCanvas);
        over.TimeBonusText = Label("TimeBonusText", GameOverCanvas);
        over.PointsText = Label("PointsText", GameOverCanvas);
        over.PointsShadow = Label("PointsShadow", GameOverCanvas);
        over.NewRecord = Label("NewRecord", GameOverCanvas, "NEW RECORD").gameObject;
        over.RecordText = Label("RecordText", GameOverCanvas);
    }

    void BuildGameplay(GameObject logic)
    {
        Gameplay = Make("Gameplay");
        var play = Gameplay.AddComponent<GameplayLogic>();
        HudCanvas = Make("HudCanvas", Gameplay);
        play.UI = HudCanvas.AddComponent<Canvas>();
        play.StarCountHud = Label("StarCountHud", HudCanvas);
        play.TimeHud = Label("TimeHud", HudCanvas);
        var hud = play.SectorHud = Make("SectorHud", HudCanvas).AddComponent<SectorHudLogic>();
        hud.SectorText = Label("SectorText", hud.gameObject, "LEVEL");
        hud.SectorNumber = Label("SectorNumber", hud.gameObject);
        hud.ShowTime = 2;
        PausePanel = Make("PausePanel", HudCanvas);
        Label("PauseText", PausePanel, "PAUSE");
        PausePanel.SetActive(false);
        play.Pause = Make("PauseLogic", Gameplay).AddComponent<PauseLogic>();
        play.Pause.pausepanel = PausePanel;

        var star = Solid("Star", null, 1, 1, 1);
        star.AddComponent<StarCollect>().CollectParticle = OnceParticle("StarParticle", 0.5f);
        star.AddComponent<StarAnimation>().RotationSpeed = 90;
        Prefab(star);
        var spark = Solid("Spark", null, 0.8f, 0.8f, 0.8f);
        var sparkMove = spark.AddComponent<SparkMove>();
        sparkMove.Speed = 1;
        sparkMove.MaxDistance = 1;
        spark.AddComponent<SparkRotation>().RotationSpeed = 90;
        spark.AddComponent<KillPlayer>();
        var sparks = new[] { Prefab(spark, "Spark") };
        var mineExplosion = Make("MineExplosion");
        Box(mineExplosion, 3, 3, 3);
        mineExplosion.AddComponent<MineExplosionLogic>();
        Particles(Make("ExplosionParticle", mineExplosion), 1);
        var mine = Solid("Mine", null, 1, 1, 1);
        var mineLogic = mine.AddComponent<MineLogic>();
        mineLogic.EngageDistance = 4;
        mineLogic.Speed = 3;
        mineLogic.Explosion = Prefab(mineExplosion, "OnceParticle");
        mine.AddComponent<SparkRotation>().RotationSpeed = 5;
        Particles(Make("MineParticle", mine), 1, true).playOnAwake = false;
        Prefab(mine);
        var column = Make("Column");
        Box(column, 1, 13, 1);
        column.AddComponent<ColumnLogic>().Speed = 3;
        column.AddComponent<KillPlayer>();
        Make("Column01", column).AddComponent<Renderer>().transform.localScale = new Vector3(1, 13, 1);
        Prefab(column, "Column");
        var laser = Make("Laser");
        laser.AddComponent<LaserLogic>();
        var beam = Make("Beam", Make("StartPoint", laser));
        beam.AddComponent<LineRenderer>();
        Box(beam, 0.2f, 0.2f, 1).center = new Vector3(0, 0, 0.5f);
        beam.AddComponent<KillPlayer>();
        Make("EndPoint", laser);
        Prefab(laser);

        var early = Make("Early", Gameplay).AddComponent<SectorDifficulty>();
        early.LevelRangeStart = 1;
        early.LevelRangeEnd = 2;
        early.module = new[]
        {
            Module<em_Column>(m => { m.ColumnObject = column; m.ColumnCount = 2; m.StarObject = star; m.StarCount = 3; }),
            Module<em_laser>(m => { m.LaserObject = laser; m.LaserCount = 2; m.StarObject = star; m.StarCount = 3; }),
            Module<em_minefield>(m => { m.MineObject = mine; m.MineCount = 3; m.StarObject = star; m.StarCount = 3; }),
            Module<em_sparkRandom>(m => { m.SparkObject = sparks; m.SparkCount = 4; m.StarObject = star; m.StarCount = 3; }),
        };
        var late = Make("Late", Gameplay).AddComponent<SectorDifficulty>();
        late.LevelRangeStart = 3;
        late.LevelRangeEnd = 999;
        late.module = new[]
        {
            Module<sm_sparkSide>(m => { m.SparkObject = sparks; m.SparkCount = 5; m.averageDistance = 2; m.StarObject = star; m.StarCount = 3; }),
            Module<hm_mineandspark>(m => { m.MineObject = mine; m.MineCount = 2; m.SparkObject = sparks; m.SparkCount = 3; m.StarObject = star; m.StarCount = 3; }),
        };
        play.Sector = Make("SectorLogic", Gameplay).AddComponent<SectorLogic>();
        play.Sector.Difficultys = new[] { early, late };

        var rockExplosion = OnceParticle("RockExplosion", 1);
        var rock = Solid("Rock", null, 1, 1, 1);
        rock.AddComponent<RockFall>().Explosion = rockExplosion;
        var rocks = play.Rock = Make("RockSpawn", Gameplay).AddComponent<RockSpawn>();
        rocks.BaseTimeInterval = 6;
        rocks.PreviewTimeInterval = 1.5f;
        rocks.Rock = Prefab(rock, "Rock");
        rocks.PreviewTexture = new Texture("RockWarning");
        rocks.Size = 40;
        play.Sky = Make("SkyLogic", Gameplay).AddComponent<SkyLogic>();
        play.Sky.Skys = new[] { new Material("SkyDawn"), new Material("SkyDay"), new Material("SkyNight") };
        Make("UserInput", Gameplay).AddComponent<UserInput>();

        Player = Make("CharacterPlayer", Gameplay, 18);
        Player.AddComponent<CharacterController>();
        var state = play.Player = Player.AddComponent<CharacterState>();
        var move = state.Move = Player.AddComponent<MoveLogic>();
        move.Gravity = move.JumpSpeed = move.VerticalSpeed = 10;
        state.Step = Player.AddComponent<StepLogic>();
        state.Step.StepStone = Prefab(Solid("StepStone", null, 1, 0.8f, 2), "Platform");
        Player.AddComponent<AnimationLogic>();
        var preview = Player.AddComponent<PlayerMovePreview>();
        var previewParticle = Make("JumpPreviewParticle");
        previewParticle.AddComponent<Renderer>();
        Particles(previewParticle, 1, true);
        preview.PreviewParticle = Prefab(previewParticle);
        preview.Accuracy = 60;
        var model = Solid("CharacterModel", Player, 0.6f, 1.2f, 0.6f);
        model.transform.localPosition = new Vector3(0, 0.6f, 0);
        model.tag = "PlayerHitbox";
        model.AddComponent<Animator>();
        // The start position stands on a ledge.
        state.StartPosition = Make("StartPosition", Gameplay, 18).transform;
        Solid("Ledge", Gameplay, 1, 1, 4).transform.localPosition = new Vector3(0, 17.5f, 0);
        Camera.GetComponent<FollowPlayer>().Player = Player.transform;
        play.GamePlayCamera = Camera.GetComponent<FollowPlayer>();

        Make("LeftEndMark", Gameplay, 0, -5.5f);
        Make("RightEndMark", Gameplay, 0, 5.5f);
        Solid("ExitPortal", Gameplay, 2, 2, 12, true).AddComponent<ExitPortalLogic>().transform.localPosition = new Vector3(0, 97, 0);
        var cloud = Solid("DeathParticle", Gameplay, 4, 20, 30, true);
        play.DeathPart = cloud.AddComponent<DeathParticle>();
        play.DeathPart.Speed = 1.5f;
        play.DeathPart.SoundDistance = 20;
        play.DeathPart.Player = state;
        Box(Make("RockBreak", cloud, 10), 4, 1, 30, true);
        cloud.transform.localPosition = new Vector3(0, -20, 0);

        var die = Make("DieParticle");
        Particles(die, 1.5f);
        die.AddComponent<DieLogic>();
        play.DieParticle = Prefab(die);
        play.StartPortal = OnceParticle("StartPortal", 2);
    }

    static GameObject Module<T>(System.Action<T> set) where T : SectorModule, new()
    {
        var go = Make(typeof(T).Name);
        var module = go.AddComponent<T>();
        module.Chance = 1;
        set(module);
        return Prefab(go);
    }
}

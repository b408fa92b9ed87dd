using System;
using UnityEngine;

/// <summary>
/// The host's part of the scenes, which are not in this repository: each builder makes the
/// objects that the game's first scenes hold, out of the game's own scripts, with their fields set
/// as the Inspector would set them. Prefabs are hierarchies taken out of the scene.
/// </summary>
public static class Scenes
{
    public const int Terrain = 10, PlayerLayer = 9, PlayerShots = 8, Enemy = 15, Ladders = 11;

    public static void Register()
    {
        // The project's layer collision matrix: player shots pass through each other and the heroes.
        Physics.IgnoreLayerCollision(PlayerShots, PlayerShots);
        Physics.IgnoreLayerCollision(PlayerShots, PlayerLayer);
        Host.Register("MainMenu", MainMenu);
        Host.Register("ChooseCharacter", ChooseCharacter);
        Host.Register("IntroLevelFinal2", IntroLevelFinal2);
    }

    public static GameObject Obj(string name, float x, float y, params Type[] components)
    {
        var g = new GameObject(name, components);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    public static GameObject Child(this GameObject parent, string name, float x, float y, params Type[] components)
    {
        GameObject g = Obj(name, 0, 0, components);
        g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    public static GameObject Box(string name, float x, float y, float width, float height, int layer, params Type[] components)
    {
        GameObject g = Obj(name, x, y, components);
        g.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
        g.layer = layer;
        return g;
    }

    public static T Get<T>(this GameObject g) where T : Component { return g.GetComponent<T>(); }

    public static GameObject Inactive(this GameObject g) { g.SetActive(false); return g; }

    public static AnimationClip Clip(string name, float length, params object[] events)
    {
        var clip = new AnimationClip { name = name, length = length };
        for (int i = 0; i + 1 < events.Length; i += 2)
            clip.AddEvent(new AnimationEvent { functionName = (string)events[i], time = Convert.ToSingle(events[i + 1]) });
        return clip;
    }

    /// <summary>A short effect: an object with one particle child, as the dust and smoke prefabs are.</summary>
    public static GameObject Effect(string name)
    {
        GameObject g = Obj(name, 0, 0);
        g.Child("Particles", 0, 0, typeof(ParticleSystem));
        return Host.Prefab(g);
    }

    /// <summary>A grid menu whose cells are named by their coordinates; each child opens when its cell is confirmed.</summary>
    public static MainMenu Menu(string name, int width, int height, Vector2 start, params GameObject[] opens)
    {
        GameObject menu = Obj(name, 0, 0, typeof(AudioSource), typeof(MainMenu));
        var m = menu.Get<MainMenu>();
        m.tamanhoMenu = new Vector2(width - 1, height - 1);
        m.coordenadaInicialMenu = start;
        m.vertical = height > 1;
        m.horizontal = width > 1;
        m.negative = new AudioClip { name = "negative" };
        m.setas = new GameObject[width * height];
        for (int i = 0; i < m.setas.Length; i++)
        {
            var cell = new Vector2(i % width, i / width);
            m.setas[i] = menu.Child(cell.ToString(), cell.x, cell.y, typeof(Renderer));
            if (i < opens.Length && opens[i] != null) opens[i].transform.parent = m.setas[i].transform;
        }
        if (GameObject.Find("audio1") == null) Obj("audio1", 0, 0, typeof(AudioSource));
        return m;
    }

    static void MainMenu()
    {
        Obj("Controles", 0, 0, typeof(carregarControlesInicio));
        GameObject animationObj = Obj("CharacterOut", 0, 0, typeof(Animation));
        AnimationClip characterOut = Clip("CharacterOut", 1);
        GameObject newGame = Obj("NewGame", 0, 0, typeof(NewGame)).Inactive();
        newGame.Get<NewGame>().animationObj = animationObj;
        newGame.Get<NewGame>().characterOut = characterOut;
        GameObject loadGame = Obj("LoadGame", 0, 0, typeof(CharacterStats), typeof(LoadGame)).Inactive();
        loadGame.Get<CharacterStats>().enabled = false;
        loadGame.Get<LoadGame>().animationObj = animationObj;
        loadGame.Get<LoadGame>().characterOut = characterOut;
        Menu("Menu Principal", 1, 2, new Vector2(0, 1), loadGame, newGame);
    }

    static void ChooseCharacter()
    {
        Obj("Musica", 0, 0, typeof(AudioSource));
        Obj("Preto", 0, 0, typeof(Renderer));
        var choices = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            choices[i] = Obj("Personagem" + i, 0, 0, typeof(AudioSource), typeof(PersonagemSelecionado)).Inactive();
            choices[i].Child("Escolhido", 0, 0).Inactive();
        }
        choices[0].Get<PersonagemSelecionado>().afonso = true;
        choices[1].Get<PersonagemSelecionado>().didi = true;
        choices[2].Get<PersonagemSelecionado>().beto = true;
        MainMenu menu = Menu("Escolher Personagem", 3, 1, new Vector2(0, 0), choices);
        menu.enabled = false;
        menu.gameObject.AddComponent<chooseCharacterMenu>();
    }

    /// <summary>
    /// A hero as its scripts expect it: a holder parent (moving platforms carry the holder), a box
    /// on the player layer with a kinematic body, the sprite child that SpriteAnimation drives,
    /// the gun tip that AimControl finds as "Arma" + name, the disabled cable mode that killPlayer
    /// clears, and the swap effect, exit body and ragdoll it leaves behind. The hero starts inactive.
    /// </summary>
    public static GameObject Hero(string name, float x, float y, GameObject characterBegin)
    {
        GameObject holder = Obj(name + "Holder", x, y);
        GameObject hero = holder.Child(name, 0, 0, typeof(AudioSource), typeof(BoxCollider), typeof(Rigidbody),
            typeof(PlayerController), typeof(AimControl), typeof(ChangeCharacter), typeof(killPlayer), typeof(EscadaMov), typeof(CaboMov));
        hero.tag = "Player";
        hero.layer = PlayerLayer;
        hero.Get<BoxCollider>().size = new Vector3(0.8f, 1.6f, 0.8f);
        hero.Get<Rigidbody>().isKinematic = true;
        hero.Get<Rigidbody>().useGravity = false;
        GameObject mesh = hero.Child("Sprite", 0, 0, typeof(Renderer), typeof(SpriteAnimation));
        var sprite = mesh.Get<SpriteAnimation>();
        sprite.player = hero;
        sprite.idleTex = sprite.fireTex = sprite.fireTexCharge = sprite.duckTex = sprite.duckFireTex = sprite.dashTex = sprite.throwTex
            = sprite.wallTex = sprite.duckTexCharge = sprite.escadaTex = sprite.escadaFireTex = sprite.escadaChargeTex = sprite.escadaDashTex
            = sprite.mortalTex = new Material();
        GameObject gun = hero.Child("Arma" + name, 0.6f, 0.2f, typeof(AudioSource));
        GameObject especial = hero.Child("Especial" + name, 0, -0.8f, typeof(ParticleSystem), typeof(AudioSource));

        var pc = hero.Get<PlayerController>();
        pc.speed = 7;
        pc.jumpHeight = 20;
        pc.collisionMask = 1 << Terrain;
        pc.specialMask = 1 << Ladders;
        pc.poeira = pc.poeiraParede = pc.poeiraRasteira = Effect("Poeira");
        pc.especial = especial;
        pc.arma = gun;
        pc.jump = new AudioClip { name = "jump" };
        pc.fall = new AudioClip { name = "fall" };
        pc.dash = new AudioClip { name = "dash" };
        pc.wallClimb = new AudioClip { name = "wallClimb" };

        var aim = hero.Get<AimControl>();
        aim.tempoEntreTiros = 0.2f;
        aim.balaComum = aim.balaSecundaria = aim.balaUpgrade = Bullet();

        var change = hero.Get<ChangeCharacter>();
        change.characterBegin = characterBegin;
        change.characterChange = Effect("Troca");
        GameObject characterOut = Box("CharacterOut", 0, 0, 0.8f, 1.6f, PlayerLayer, typeof(SpriteRenderer), typeof(killPlayer), typeof(CharacterOut));
        characterOut.Get<killPlayer>().mesh = characterOut;
        change.characterOut = Host.Prefab(characterOut);

        var kill = hero.Get<killPlayer>();
        kill.mesh = mesh;
        kill.danoExtra = 2;
        kill.hitSound = new AudioClip { name = "hit" };
        GameObject ragDoll = Obj("RagDoll", 0, 0, typeof(Revive));
        ragDoll.Child("Corpo", 0, 0, typeof(Renderer));
        kill.myRagDoll = Host.Prefab(ragDoll);

        var ladder = hero.Get<EscadaMov>();
        ladder.enabled = false;
        ladder.collisionMask = 1 << Terrain;
        ladder.specialMask = 1 << Ladders;
        ladder.arma = gun;
        hero.Get<CaboMov>().enabled = false;
        hero.SetActive(false);
        return hero;
    }

    /// <summary>The player's shot: a trigger-free box with a body that flies by the force AimControl gives it.</summary>
    public static GameObject Bullet()
    {
        GameObject bala = Box("Bala", 0, 0, 0.3f, 0.3f, PlayerShots, typeof(Rigidbody), typeof(Renderer), typeof(AudioSource), typeof(Move), typeof(Bala));
        bala.Get<Rigidbody>().useGravity = false;
        var b = bala.Get<Bala>();
        b.poder = 1;
        b.tempoDestruir = 1;
        b.smokeFX = b.sparkFX = Effect("Fumaca");
        b.tiroNovo = bala.Child("TiroNovo", 0, 0, typeof(Renderer));
        b.sprites = new GameObject[0];
        return Host.Prefab(bala);
    }

    /// <summary>The falling marker that brings a hero into play and lands it on the terrain.</summary>
    public static GameObject CharacterBegin()
    {
        GameObject begin = Box("CharacterBegin", 0, 0, 0.8f, 1.6f, PlayerLayer, typeof(SpriteRenderer), typeof(killPlayer), typeof(CharacterBegin));
        begin.tag = "Player";
        begin.Get<killPlayer>().mesh = begin;
        var b = begin.Get<CharacterBegin>();
        b.collisionMask = 1 << Terrain;
        b.gravidade = 1;
        b.sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
        return Host.Prefab(begin);
    }

    /// <summary>The camera, spawn point and sound objects that every level's scripts find by name.</summary>
    public static void LevelBase(float x, float y)
    {
        GameObject cam = Obj("CameraOrto", x, y + 2, typeof(Camera), typeof(Shake), typeof(NewCameraMovement));
        cam.Get<Shake>().enabled = false;
        cam.Get<NewCameraMovement>().moveHorizontal = true;
        cam.Get<NewCameraMovement>().collisionMask = 1 << Terrain;
        Obj("PlayerSpawn", x, y);
        Obj("Audio1", 0, 0, typeof(AudioSource));
    }

    /// <summary>
    /// The start every level here shares: camera, spawn point, a floor, LevelBegin with the three
    /// heroes (it brings in the one CharacterStats.firstNumber names), and the HUD.
    /// </summary>
    public static void LevelStart()
    {
        LevelBase(0, 0);
        Box("Chao", 20, -1.5f, 60, 1, Terrain);
        GameObject begin = CharacterBegin();
        var lb = Obj("LevelBegin", 0, 0, typeof(LevelBegin)).Get<LevelBegin>();
        lb.afonso = Hero("Afonso", 0, 0, begin);
        lb.didi = Hero("Didi", 0, 0, begin);
        lb.beto = Hero("Beto", 0, 0, begin);
        lb.bordasInicio = Host.Prefab(Obj("BordasInicio", 0, 0));
        Obj("prepare-se", 0, 3, typeof(Renderer));
        Hud();
    }

    /// <summary>The first level: the level start with a wall, one enemy and coins.</summary>
    static void IntroLevelFinal2()
    {
        LevelStart();
        Box("Parede", 30, 2, 1, 8, Terrain);
        GameObject enemy = Box("Inimigo", 12, 0, 1, 2, Enemy, typeof(Renderer), typeof(AudioSource), typeof(EnemyHit));
        enemy.Get<EnemyHit>().life = 3;
        enemy.Get<EnemyHit>().myDeath = Effect("Explosao");
        enemy.Get<EnemyHit>().sprites = new GameObject[0];
        for (int i = 0; i < 3; i++) Coin(2 + i, 0);
    }

    public static GameObject Coin(float x, float y)
    {
        GameObject coin = Box("MoedaCenario", x, y, 0.5f, 0.5f, 0, typeof(Renderer), typeof(AudioSource), typeof(PowerUp));
        var p = coin.Get<PowerUp>();
        p.valor = 10;
        p.collisionMask = 1 << Terrain;
        p.numeroDinheiro = Host.Prefab(Obj("NumeroDinheiro", 0, 0));
        coin.Get<AudioSource>().clip = new AudioClip { name = "moeda" };
        return coin;
    }

    /// <summary>The HUD the level's scripts look up, which also plays the music: faces, health bar with shields and refill bar, money.</summary>
    public static void Hud()
    {
        GameObject hud = Obj("HUD", 0, 6, typeof(AudioSource), typeof(MoveUntil), typeof(HUDController));
        hud.Get<MoveUntil>().enabled = false;
        Obj("HUD Direita", 0, 6, typeof(MoveUntil)).Get<MoveUntil>().enabled = false;
        foreach (string hero in new[] { "Afonso", "Didi", "Beto" })
        {
            GameObject face = hud.Child(hero + "Face", 0, 0, typeof(Renderer));
            face.Child("Quadrado", 0, 0, typeof(Renderer)).Inactive();
            hud.Child(hero + "FaceShadow", 0, 0, typeof(Renderer));
        }
        GameObject bar = hud.Child("BarraVida", 0, 0, typeof(SpriteRenderer));
        bar.Child("HealthBar", 0, 0, typeof(HealthBar));
        for (int i = 1; i <= 3; i++) hud.Child("Shield" + i, 0, 0, typeof(SpriteRenderer));
        hud.Child("DefesaBar", 0, 0, typeof(SpriteRenderer));
        hud.Child("HealthPreto", 0, 0, typeof(Renderer));
        GameObject money = hud.Child("Dinheiro", 0, 0, typeof(TextMesh), typeof(dinheiroHUD));
        money.Get<dinheiroHUD>().sombra = hud.Child("DinheiroSombra", 0, 0, typeof(TextMesh));
    }
}

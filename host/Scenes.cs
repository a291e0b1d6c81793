// The host's scenes: "Menu" and "PartidaOffline", built as the engine would load them, with the
// objects, tags, names and serialized fields that the scripts look up or read.
using System.Linq;
using System.Reflection;
using BeautifulTransitions.Scripts.Transitions.Components.GameObject;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Engine.Load runs a builder with its loading flag set, so no Awake or OnEnable fires
        // while objects are being added. The finished scene then wakes root by root.
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["PartidaOffline"] = PartidaOffline;
    }

    static void Menu()
    {
        var menu = Obj("Menu");
        var principal = Obj("MenuPrincipal");
        // Five Text labels under MenuPrincipal, in this order. Stats takes them below by index 0
        // to 4.
        var stats = new[] { "TotalGames", "TotalKills", "TotalScore", "TopKills", "TopScore" }.Select(n => Label(n, principal)).ToArray();
        // Both panels start inactive, so their components wake only when a transition switches
        // them on.
        var fondo = Hidden(Obj("Fondo Negro"));
        fondo.AddComponent<TransitionFade>();
        var ratePanel = Hidden(Obj("RatePanel"));
        ratePanel.AddComponent<TransitionMoveTraget>();
        var unlockSound = Sound("SkinUnlocked");
        var skins = Obj("MenuSkins");
        // Builds Skin0 to Skin22. Each has the same five children in a fixed order: Candado 0, Use
        // 1, Ad 2, Logro 3 and Tick 4. The Child indices below rely on this order.
        for (int i = 0; i < 23; i++)
        {
            var entry = Obj("Skin" + i, skins);
            var parts = new[] { "Candado", "Use", "Ad", "Logro", "Tick" }.Select(n => Obj(n, entry)).ToArray();
            // Skin12 alone gets no SkinCollection. Instead its Use child gets a UseSkin below, and
            // Menu holds its parts.
            if (i != 12)
            {
                Set(entry.AddComponent<SkinCollection>(), "numSkin", i, "candado", parts[0], "useBoton", parts[1], "adBoton", parts[2],
                    "logroTexto", parts[3], "tick", parts[4], "skinUnlockedSound", unlockSound);
            }
        }
        // Children keep the order they were added in, so child 12 of MenuSkins is Skin12.
        var skin12 = skins.transform.GetChild(12).gameObject;
        // Child 1 is Use, child 3 is Logro (given as comingSoonText) and child 4 is Tick.
        Set(Child(skin12, 1).AddComponent<UseSkin>(), "numBoton", 12, "comingSoonText", Child(skin12, 3), "tick", Child(skin12, 4));

        // NameField and CouponField hand over the Text child of each input field, which the
        // InputField writes into. Here fondoNegro is an Image on Fondo Negro, the same object that
        // Rate receives below as a GameObject.
        Set(menu.AddComponent<Menu>(), "menuPrincipal", principal, "menuSkins", skins,
            "usernameText", Field("NameField", principal), "inputfieldText", Field("CouponField", principal),
            "fondoNegro", fondo.AddComponent<Image>(), "soundBoton", Obj("SoundButton", principal).AddComponent<Image>(),
            "soundOn", new Sprite("SoundOn"), "soundOff", new Sprite("SoundOff"),
            "skin12Boton", Child(skin12, 1), "skin12Candado", Child(skin12, 0), "skin12Panel", skin12, "skin12Nombre", Label("Name", skin12),
            "couponYes", Sound("CouponYes"), "couponNo", Sound("CouponNo"));
        // All of these components sit on the Menu object, so they get Awake, Start and Update in
        // the order they are added here.
        Set(menu.AddComponent<Rate>(), "ratePanel", ratePanel, "fondoNegro", fondo);
        Set(menu.AddComponent<Stats>(), "totalGames", stats[0], "totalKills", stats[1], "totalScore", stats[2], "topKills", stats[3], "topScore", stats[4]);
        menu.AddComponent<SkinLogros>();
        // Range(8, 4) gives 8, 9, 10 and 11, so the array holds the Ad child (index 2) of Skin8 to
        // Skin11.
        Set(menu.AddComponent<CheckPurchase>(), "WatchAdButtons", Enumerable.Range(8, 4).Select(i => Child(skins.transform.GetChild(i).gameObject, 2)).ToArray());
        menu.AddComponent<IAPManager>();
        menu.AddComponent<AudioManager>();
    }

    static void PartidaOffline()
    {
        // Camera.main is the first running Camera on an active object tagged MainCamera, so this
        // tag is what makes the camera found.
        var manager = Obj("GameManager", null, 0f, 0f, "GameManager");
        var camera = Obj("Main Camera", null, 0f, 0f, "MainCamera");
        // Sits 10 units behind the plane z = 0, where all other objects are placed.
        camera.transform.localPosition = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        // Unlike in Menu, Fondo Negro starts active here.
        var fondo = Obj("Fondo Negro");
        fondo.AddComponent<Image>();
        fondo.AddComponent<TransitionFade>();
        var extraLife = Hidden(Obj("ExtraLifePanel"));
        extraLife.AddComponent<TransitionMoveTraget>();
        var restart = Hidden(Obj("RestartPanel"));
        restart.AddComponent<TransitionMoveTraget>();

        var canvas = Obj("Canvas");
        // This is the scene's only EasyJoystick, so it is the one that the host's drag command
        // sets.
        var joystick = Obj("Joystick", canvas).AddComponent<EasyJoystick>();
        var stamina = Obj("StaminaBar", canvas).AddComponent<Image>();
        Set(canvas.AddComponent<CanvasController>(), "scoreText", Label("Score", canvas), "killsText", Label("Kills", canvas));
        var ranking = Obj("Ranking", canvas);
        Set(ranking.AddComponent<ScoreRanking>(), "textTop", Label("Top", ranking), "players", new Player[0],
            "textName", Enumerable.Range(1, 5).Select(i => Label("Name" + i, ranking)).ToArray(),
            "textScore", Enumerable.Range(1, 5).Select(i => Label("Score" + i, ranking)).ToArray());
        // Four walls tagged Border, 40 units from the origin. Their box colliders are not
        // triggers, so touching a wall calls OnCollisionEnter2D unless the other collider is a
        // trigger.
        Obj("BorderTop", null, 0f, 40f, "Border").AddComponent<BoxCollider2D>();
        Obj("BorderBottom", null, 0f, -40f, "Border").AddComponent<BoxCollider2D>();
        Obj("BorderLeft", null, -40f, 0f, "Border").AddComponent<BoxCollider2D>();
        Obj("BorderRight", null, 40f, 0f, "Border").AddComponent<BoxCollider2D>();
        // A root object with only an AudioSource, given to no field here.
        Sound("Sound Bola");

        // Prefabs: the smoke effect, the orb and the bot's random target.
        var humo = Engine.Prefab("Humo");
        // Prefabs stay out of the scene: their components never wake or update. Instantiate copies
        // the tree together with its public and [SerializeField] fields.
        humo.AddComponent<ParticleSystem>();
        humo.AddComponent<CFX_AutoDestructShuriken>();
        Set(humo.AddComponent<CFX_AutoRotate>(), "rotation", new Vector3(0f, 0f, 90f));
        Set(humo.AddComponent<CFX_Demo_RandomDir>(), "max", new Vector3(0f, 0f, 360f));
        Set(Obj("Sparks", humo).AddComponent<CFX_Demo_RandomDirectionTranslate>(), "speed", 1f, "axis", new Vector3(1f, 1f, 0f));
        Set(Obj("Debris", humo).AddComponent<CFX_Demo_Translate>(), "speed", 1f, "axis", Vector3.up);
        // rotationCenter points at the prefab's own transform. Instantiate redirects references
        // inside the copied tree, so each clone's Ring refers to that clone's transform.
        Set(Obj("Ring", humo, 1f).AddComponent<CFX_Demo_RotateCamera>(), "rotationCenter", humo.transform, "speed", 90f);
        var bola = Engine.Prefab("Bola");
        bola.tag = "Bola";
        bola.AddComponent<SpriteRenderer>();
        // Because the orb's collider is a trigger, any contact with it calls OnTriggerEnter2D on
        // both sides.
        bola.AddComponent<CircleCollider2D>().isTrigger = true;
        bola.AddComponent<Rigidbody2D>();
        bola.AddComponent<Magnet>();
        bola.AddComponent<MagnetIgnore>();
        // RandomTarget has only its Transform.
        var randomTarget = Engine.Prefab("RandomTarget");

        // The player stands at the origin and shares the Archer layout with the bots, including
        // the Player tag.
        var player = Archer("player", 0f, 0f);
        Set(player.AddComponent<PlayerMovement>(), "staminaSprite", stamina, "moveJoy", joystick);
        Set(player.AddComponent<Death>(), "humoParticle", humo, "extraLifePanel", extraLife, "restartPanel", restart, "fondoNegro", fondo,
            "killText", Label("Kills", extraLife), "scoreText", Label("Score", extraLife), "newLifeText", Label("NewLife", extraLife),
            "killText2", Label("Kills", restart), "scoreText2", Label("Score", restart), "soundDeath", Sound("SoundDeath"));
        // Attack goes on the arrow (child 0) and gets ArrowPos (child 1) and ArrowTarget (child
        // 2).
        Set(Child(player, 0).AddComponent<Attack>(), "arrowPos", Child(player, 1), "arrowTarget", Child(player, 2), "soundKill", Sound("SoundKill"));
        // Bots 1 to 29 fill a grid of 6 columns 10 units apart: x = -25 + 10 * (i % 6) and y = -20
        // + 10 * (i / 6). Bot7 stands at (-15, -10) and Bot29 at (25, 20). Because i starts at 1,
        // the slot (-25, -20) stays empty.
        for (int i = 1; i < 30; i++)
        {
            var bot = Archer("Bot" + i, -25f + 10f * (i % 6), -20f + 10f * (i / 6));
            bot.AddComponent<BotInfo>();
            bot.AddComponent<BotMovement>();
            Set(bot.AddComponent<BotRandomTarget>(), "randomTargetPrefab", randomTarget);
            Set(bot.AddComponent<BotDeath>(), "humoParticle", humo);
            Set(Child(bot, 0).AddComponent<BotAttack>(), "arrowPos", Child(bot, 1), "arrowTarget", Child(bot, 2));
            // The areas are added after Archer's six children, so indices 0 to 2 still name Arrow,
            // ArrowPos and ArrowTarget, and AttackArea becomes child 6.
            Set(Area("AttackArea", bot).AddComponent<BotColliderAttack>(), "arrow", Child(bot, 0));
            Area("MoveArea", bot).AddComponent<BotColliderMove>();
            Area("SprintArea", bot).AddComponent<BotColliderSprint>();
            Area("OrbArea", bot).AddComponent<BotMagnetBola>();
        }

        Set(camera.AddComponent<CameraFollow>(), "player", player);
        // Skin0 to Skin22: one sprite for each of the 23 menu entries.
        Set(manager.AddComponent<SkinManager>(), "skins", Enumerable.Range(0, 23).Select(i => new Sprite("Skin" + i)).ToArray());
        Set(manager.AddComponent<SpawnBola>(), "bola", bola, "spritesBola", new[] { new Sprite("BolaRed"), new Sprite("BolaGreen"), new Sprite("BolaBlue") });
        manager.AddComponent<AudioManager>();
    }

    // The player and each bot: body, arrow (child 0), its rest and target points, orb areas and crown.
    static GameObject Archer(string name, float x, float y)
    {
        // Children in order: Arrow 0, ArrowPos 1, ArrowTarget 2, Magnet 3, MagnetInside 4 and
        // Corona 5. The Child calls above index into this order.
        var archer = Obj(name, null, x, y, "Player");
        archer.AddComponent<SpriteRenderer>();
        archer.AddComponent<CircleCollider2D>();
        archer.AddComponent<TrailRenderer>();
        // The arrow starts at the same local point as ArrowPos, 0.6 above the body, with a solid
        // collider and a Rigidbody2D. ArrowTarget lies 10 units above the body.
        var arrow = Obj("Arrow", archer, 0f, 0.6f, "Arrow");
        arrow.AddComponent<SpriteRenderer>();
        arrow.AddComponent<PolygonCollider2D>();
        arrow.AddComponent<Rigidbody2D>();
        Obj("ArrowPos", archer, 0f, 0.6f);
        Obj("ArrowTarget", archer, 0f, 10f);
        Area("Magnet", archer, "Magnet");
        Area("MagnetInside", archer, "MagnetInside");
        Set(archer.AddComponent<Player>(), "corona", Hidden(Obj("Corona", archer)));
        return archer;
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = "Untagged")
    {
        // The constructor makes the object a root, and SetParent moves it into the parent's child
        // list. The position is set afterwards, so it is local to the parent: Obj("Ring", humo,
        // 1f) lies 1 unit to the right of Humo.
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static GameObject Area(string name, GameObject parent, string tag = "Untagged")
    {
        var area = Obj(name, parent, 0f, 0f, tag);
        // Every area is a trigger circle centred on its parent.
        area.AddComponent<CircleCollider2D>().isTrigger = true;
        return area;
    }

    static GameObject Child(GameObject parent, int index)
    {
        return parent.transform.GetChild(index).gameObject;
    }

    static GameObject Hidden(GameObject go)
    {
        // During a load this only clears activeSelf. The object's components wake later, when
        // something activates it.
        go.SetActive(false);
        return go;
    }

    static Text Label(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    // An input field; its child Text shows what is typed.
    static Text Field(string name, GameObject parent)
    {
        var field = Obj(name, parent);
        field.AddComponent<InputField>();
        // Returns the child Text, not the InputField. The type command finds the InputField on the
        // parent object.
        return Label("Text", field);
    }

    static AudioSource Sound(string name)
    {
        // Each sound is a root object of its own, named after the sound. The stub's Play prints
        // that name unless the source is muted.
        return Obj(name).AddComponent<AudioSource>();
    }

    // Fills serialized fields by name, as a scene file does.
    static T Set<T>(T component, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Names pair with the value after them. GetField finds public and private fields
            // declared on T and public ones it inherits, but not private fields of a base class.
            // Each value must be assignable to its field's type.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        return component;
    }
}

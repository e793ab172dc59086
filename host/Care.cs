// Scenes 8 and 9: make-up and tooth-brushing.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Care
{
    /// <summary>
    /// Group makes one tool and one lock per entry, so this array's length sets five tools per
    /// group. An entry's index also becomes the lock's Broj and the tool's row.
    /// </summary>
    private static readonly string[] shades = { "belo", "zeleno", "purple", "yellow", "blue" };

    /// <summary>
    /// The three lists are created inside the assignments to the manager's fields and then passed
    /// to Group, so Group fills the very lists the manager holds. select gets the groups' root
    /// objects.
    /// </summary>
    public static void Makeup()
    {
        MainCamera();
        var karakter = Go("Character").Add<Animator>();
        var manager = Go("SminkanjeManager").Add<SminkanjeManager>();
        var select = Go("SminkaSelect").Add<SminkaSelect>();
        manager.sminkaa = select;
        manager.PareMainText = Txt("Coins");
        manager.BuyPanel = Off("BuyPanel");
        manager.CenaTeks = Txt("Price", manager.BuyPanel);
        Btn("BuyForCoins", manager.BuyPanel, manager.BuyForCoins);
        Btn("BuyForVideo", manager.BuyPanel, manager.GledajVideo);
        Btn("ClosePanel", manager.BuyPanel, manager.UgasiPanel);

        // Face zones on the materials the house reads back.
        var colors = new[] { Color.white, Color.green, new Color(0.5f, 0, 0.5f, 1), Color.yellow, Color.blue };
        // Each material has a null shader and only a name. The names match the face materials
        // House.Make puts on the pet.
        Material Mat(string n) => new Material((Shader)null) { name = n };
        // GetComponent must ask for the collider type Zone adds: a sphere for eyes and cheeks, a
        // box only for the lips. Asking for any other type returns null.
        select.kapakl = Zone<EnterSminka>("EyeLeft", -0.5f, 1f, Mat("levooko"), colors).GetComponent<SphereCollider>();
        select.kapakd = Zone<EnterSminka>("EyeRight", 0.5f, 1f, Mat("desnooko"), colors).GetComponent<SphereCollider>();
        select.usne = Zone<EnterSminkausta>("Lips", 0, 0, Mat("usta"), colors).GetComponent<BoxCollider>();
        select.obrazl = Zone<EnterSminkaobraz>("CheekLeft", -0.8f, 0.4f, Mat("leviobraz"), colors).GetComponent<SphereCollider>();
        select.obrazd = Zone<EnterSminkaobraz>("CheekRight", 0.8f, 0.4f, Mat("desniobraz"), colors).GetComponent<SphereCollider>();

        // The tools: one group each for lips, eyes and cheeks, a shade a brush, and the eraser.
        select.Dugmici = Go("Tabs");
        // Every entry in all three lists is priced at 30 in Pare.
        select.usta = Group("LipTools", manager.KarminLista = new System.Collections.Generic.List<Karmin>(), karakter, "karmin",
            (c, l) => new Karmin { Objekat = c, LockImage = l, Pare = 30 });
        select.Oci = Group("EyeTools", manager.SenkaLista = new System.Collections.Generic.List<Senke>(), karakter, "Untagged",
            (c, l) => new Senke { Objekat = c, LockImage = l, Pare = 30 });
        select.obrazi = Group("CheekTools", manager.RumeniloLista = new System.Collections.Generic.List<Rumenilo>(), karakter, "Untagged",
            (c, l) => new Rumenilo { Objekat = c, LockImage = l, Pare = 30 });
        // The eraser is a single tool with no parent, no lock and no list entry.
        select.gumica = Tool("gumica", null, karakter, -2, -3, "Untagged").gameObject;
        // Each tab runs the manager's state check first, then lets select switch to that group.
        Btn("Lipstick", select.Dugmici, manager.CheckStatesKarmin, select.gotousta);
        Btn("Shadow", select.Dugmici, manager.CheckStatesSenka, select.gotosminkaoci);
        Btn("Blush", select.Dugmici, manager.CheckStatesRumenilo, select.gotoobrazi);
        Btn("Back", select.Dugmici, manager.GotoMain);
        Btn("Home", null, Go("Gotomain").Add<Gotomain>().GotoMain);
    }

    /// <summary>
    /// Lips get a 0.6 by 0.3 box trigger, and every other zone gets a sphere trigger of radius 0.2.
    /// The switch matches on the component just added. A T other than the three listed gets a
    /// collider but no colour fields. c is read at indexes 0 to 4, so it needs five colours.
    /// </summary>
    private static GameObject Zone<T>(string name, float x, float y, Material m, Color[] c) where T : MonoBehaviour
    {
        var go = Go(name, (Component)null, x, y, 0);
        go.Add<MeshRenderer>().material = m;
        if (typeof(T) == typeof(EnterSminkausta)) go.Box(0.6f, 0.3f, 1f, true);
        else { var s = go.Add<SphereCollider>(); s.radius = 0.2f; s.isTrigger = true; }
        switch (go.Add<T>())
        {
            case EnterSminka e: e.Oko = m; e.whiteC = c[0]; e.greenC = c[1]; e.purpleC = c[2]; e.yellowC = c[3]; e.blueC = c[4]; break;
            case EnterSminkausta e: e.Oko = m; e.whiteC = c[0]; e.greenC = c[1]; e.purpleC = c[2]; e.yellowC = c[3]; e.blueC = c[4]; break;
            case EnterSminkaobraz e: e.Oko = m; e.whiteC = c[0]; e.greenC = c[1]; e.purpleC = c[2]; e.yellowC = c[3]; e.blueC = c[4]; break;
        }
        return go;
    }

    /// <summary>
    /// The collider is a non-trigger sphere of radius 0.2. Dragsminka is pointed at the character's
    /// animator and at the renderer and animator on its own object.
    /// </summary>
    private static SphereCollider Tool(string name, GameObject parent, Animator karakter, float x, float y, string tag)
    {
        var go = Go(name, parent, x, y, 0, tag);
        var c = go.Add<SphereCollider>();
        c.radius = 0.2f;
        var d = go.Add<Dragsminka>();
        d.karakter = karakter;
        d.slika = go.Add<SpriteRenderer>();
        d.skala = go.Add<Animator>();
        return c;
    }

    private static GameObject Group<T>(string name, System.Collections.Generic.List<T> list, Animator karakter, string tag,
        System.Func<SphereCollider, GameObject, T> make)
    {
        var group = Go(name);
        for (int i = 0; i < shades.Length; i++)
        {
            // Tools stand in a column at x 2, rising from y -3 in steps of 0.6. For example, i = 4
            // gives y -0.6.
            var collider = Tool(shades[i], group, karakter, 2, -3 + 0.6f * i, tag);
            // The lock sits beside its tool at x 2.5, at the same height, with a 0.3 box.
            var lockImage = Go("Lock" + name + i, group, 2.5f, -3 + 0.6f * i, 0);
            lockImage.Box(0.3f, 0.3f);
            lockImage.Add<OpenBuy>().Broj = i;
            // Entries are added in shade order. So list index i pairs the tool named shades[i]
            // with the lock whose Broj is i.
            list.Add(make(collider, lockImage));
        }
        return group;
    }

    /// <summary>
    /// The mouth and brush are top-level, with the brush 0.5 to the right of the mouth.
    /// </summary>
    public static void Toothbrush()
    {
        MainCamera();
        var karakter = Go("Character").Add<Animator>();
        var head = Go("Head").Add<Rotateheadzubi>();
        head.anim = karakter;
        var mouth = Go("Mouth", (Component)null, 0.7f, -0.5f, 0);
        mouth.Box(0.6f, 0.6f, 1f, true);
        var enter = mouth.Add<Enterzubi>();
        var brush = Go("Brush", (Component)null, 1.2f, -0.5f, 0);
        brush.Box(0.3f, 0.3f);
        var zubi = brush.Add<Dragzubi>();
        // The mouth trigger and the brush hold each other. The brush also gets the character's
        // animator and its own object as cetka.
        enter.zubi = zubi;
        zubi.zubienter = enter;
        zubi.karakter = karakter;
        zubi.loadbar = Go("LoadBar").Add<Image>();
        // The load bar starts empty.
        zubi.loadbar.fillAmount = 0;
        zubi.cetka = brush;
        Btn("Back", null, Go("Gotomain").Add<Gotomain>().GotoMain);
    }
}

/*
 * Drives the Oda2_7 station end to end with full paths from its "Oda2_7" root, since no world.Root
 * is set here. Open signs in, seeds UnityEngine.Random and the saved star count
 * "od2_od7_estrellas", opens the scene and presses one portada entry. Reto1 tests read which
 * nutrient group a popup names, and Catch clicks foods from the Groups table until the round ends.
 * Reto2 drags foods onto a plate and a basket, Reto4 drags dishes and then spends stars in a shop,
 * and Proyecto pages through its steps. Each test checks star counts on screen and in PlayerPrefs,
 * and which section is active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test class in the "engine" xUnit collection runs one test at a time. These tests share
/// static state such as Engine.ActiveScene and PlayerPrefs.
/// </summary>
[Collection("engine")]
public class Oda2_7Tests
{
    /// <summary>
    /// R1 points at Reto 1's game screen itself, while R2 and R4 point at their canvases, so R2 and
    /// R4 paths name the screen too.
    /// </summary>
    const string R1 = "Oda2_7/reto1/Canvas/pantalla2", R2 = "Oda2_7/reto2/Canvas", R4 = "Oda2_7/reto4/Canvas";

    /// <summary>
    /// Foods counted as carbohydrates. This array and the two below are shared by the Groups table.
    /// </summary>
    static readonly string[] Carbohidratos = { "bimbo", "cereal", "pasta", "arroz", "platoCereal", "bolillo", "tortillas", "sopaLetras", "tostadas", "harina", "sandwich" };
    static readonly string[] Vitaminas = { "uvas", "pera", "manzana", "jitomate", "lechuga", "zanahoria", "ciruela", "durazno", "brocoli", "chayote" };
    static readonly string[] Lipidos = { "aguacate", "canola", "aceiteCoco", "almendras", "cacahuates", "chicharron", "tocino", "mojarra", "mayonesa", "nuez" };
    /// <summary>
    /// Maps the text the nutrient popup shows to the food names that count as catches. "Lípidos"
    /// and "Grasas" share one array. Some foods sit in two groups, such as mojarra and sandwich, or
    /// lechuga; Catch only asks whether a name is in the current group.
    /// </summary>
    static readonly Dictionary<string, string[]> Groups = new Dictionary<string, string[]>
    {
        ["Carbohidratos"] = Carbohidratos, ["Vitaminas"] = Vitaminas, ["Lípidos"] = Lipidos, ["Grasas"] = Lipidos,
        ["Proteínas"] = new[] { "leche", "yogur", "bistec", "chuleta", "mojarra", "pollo", "sandwich", "huevos", "queso", "pechuga" },
        ["Minerales"] = new[] { "col", "papas", "champs", "platano", "lechuga", "sal", "calabaza", "cebolla", "chicharos", "ejotes" },
    };

    /// <summary>Signs in, opens the station from Home (its download, then its scene), enters the
    /// ODA and opens one entry of its portada, with the stars saved so far.</summary>
    static void Open(World world, string entry, int stars = 0, int seed = 7)
    {
        world.SignIn();
        // Seeds Random before the station opens, so any UnityEngine.Random draws it makes repeat
        // from run to run. The default seed is 7.
        UnityEngine.Random.InitState(seed);
        // The stars saved so far must be set before the entry opens.
        PlayerPrefs.SetInt("od2_od7_estrellas", stars);
        world.OpenStation("Oda2_7");
        Assert.Equal("Oda2_7", Engine.ActiveScene);
        Assert.True(world.Press("Oda2_7/index/Canvas/btnEntrar"));
        Assert.True(world.Press("Oda2_7/portada/Canvas/" + entry));
    }

    /// <summary>Taps the group's foods as they appear, up to a number of catches or until the round
    /// ends; returns the catches.</summary>
    static int Catch(World world, string[] group, int most = 10)
    {
        Transform foods = world.Find(R1 + "/version1").transform;
        int hits = 0;
        // Stops at the requested number of catches or as soon as popTerminar is up, so a round
        // that ends early returns fewer hits.
        while (hits < most && !world.Find(R1 + "/popTerminar").activeSelf)
        {
            // Takes the first active child named in the group. If none is on screen, it waits a
            // second and looks again.
            Transform food = foods.Cast<Transform>().FirstOrDefault(f => f.gameObject.activeSelf && group.Contains(f.name));
            if (food == null) { world.Wait(1); continue; }
            world.Click(R1 + "/version1/" + food.name);
            // A counted catch hides the clicked food.
            Assert.False(food.gameObject.activeSelf);
            hits++;
        }
        return hits;
    }

    static void EnterReto1Game(World world, int seed = 7)
    {
        Open(world, "Reto1", 0, seed);
        world.Wait(0.5f);
        // The intro bubbles are talked through in this order before the start popup is pressed.
        foreach (string bubble in new[] { "pop2", "pop1", "pop2", "pop1" }) world.Talk("Oda2_7/reto1/Canvas/pantalla1/" + bubble);
        Assert.True(world.Press(R1 + "/popInicial/#2"));
    }

    [Fact]
    public void Reto1CatchesInEachOfTheThreeGroupsEarnStarsByCountAndOpenReto2()
    {
        using var world = new World();
        EnterReto1Game(world);
        int stars = 0;
        // Three rounds, each with a group named by the popup.
        for (int part = 0; part < 3; part++)
        {
            string group = world.Text(R1 + "/popNutrimentos/Text");
            Assert.True(world.Press(R1 + "/popNutrimentos/#2"));
            int hits = Catch(world, Groups[group]);
            // Waits 91 s so the round's time runs out whatever the catch count. The popTerminar
            // checks below expect it to be up by then.
            world.Wait(91);
            // Fewer than 7 catches earn no stars and offer only btnSeguir.
            if (hits < 7)
            {
                Assert.Equal("¡Ups! Tuviste menos de 7 aciertos.", world.Text(R1 + "/popTerminar/Text"));
                Assert.True(world.Press(R1 + "/popTerminar/btnSeguir"));
                continue;
            }
            // 10 catches earn 3 stars and 7 to 9 earn 2. Rounds of 10, 8 and 6 catches give 3 + 2
            // + 0 = 5.
            stars += hits == 10 ? 3 : 2;
            Assert.Equal("¡Bien hecho!", world.Text(R1 + "/popTerminar/Text"));
            // The star counter on screen is a running total across rounds.
            Assert.Equal(stars.ToString(), world.Text(R1 + "/estrellas/Text"));
            Assert.True(world.Press(R1 + "/popTerminar/btnAceptar"));
        }
        Assert.True(world.Press(R1 + "/popFinal/btnAceptar"));

        // Guards against a run where seed 7 yields no rewarded round, which would make the
        // equality below trivial.
        Assert.True(stars > 0);
        Assert.Equal(stars, PlayerPrefs.GetInt("od2_od7_estrellas"));
        Assert.True(world.Find("Oda2_7/reto2").activeSelf);
        Assert.False(world.Find("Oda2_7/reto1").activeSelf);
    }

    [Fact]
    public void Reto1TimeOutWithFewCatchesOffersRetryOfTheSameGroupOrGoingOnWithoutStars()
    {
        using var world = new World();
        EnterReto1Game(world);
        string group = world.Text(R1 + "/popNutrimentos/Text");
        Assert.True(world.Press(R1 + "/popNutrimentos/#2"));
        // Stops at 3 catches so the round is sure to end below 7.
        Catch(world, Groups[group], 3);
        world.Wait(91);
        // A group food still on screen after the time-out is clicked, but it stays visible: clicks
        // no longer count once the round is over.
        Transform late = world.Find(R1 + "/version1").transform.Cast<Transform>().First(f => f.gameObject.activeSelf && Groups[group].Contains(f.name));
        world.Click(R1 + "/version1/" + late.name);
        Assert.True(late.gameObject.activeSelf);

        Assert.Equal("¡Ups! Tuviste menos de 7 aciertos.", world.Text(R1 + "/popTerminar/Text"));
        // On a failed round the accept button is hidden, leaving retry and go-on.
        Assert.False(world.Find(R1 + "/popTerminar/btnAceptar").activeSelf);
        // btnVolver retries the same group: both popups close and a new timed round starts.
        Assert.True(world.Press(R1 + "/popTerminar/btnVolver"));
        Assert.False(world.Find(R1 + "/popTerminar").activeSelf);
        Assert.False(world.Find(R1 + "/popNutrimentos").activeSelf);
        world.Wait(91);
        // The retried round ends after its own 91 s like the first.
        Assert.True(world.Find(R1 + "/popTerminar").activeSelf);
        Assert.True(world.Press(R1 + "/popTerminar/btnSeguir"));

        // Going on after the failed round shows the next group. It is Vitaminas when the first was
        // Carbohidratos, and Minerales otherwise.
        Assert.Equal(group == "Carbohidratos" ? "Vitaminas" : "Minerales", world.Text(R1 + "/popNutrimentos/Text"));
        // Neither the failed round nor the retry added stars.
        Assert.Equal("0", world.Text(R1 + "/estrellas/Text"));
    }

    static void EnterReto2Plate(World world)
    {
        // Starts Reto 2 with 9 stars already saved.
        Open(world, "Reto2", 9);
        world.Wait(0.5f);
        world.Talk(R2 + "/pantalla1/pop2");
        world.Talk(R2 + "/pantalla1/pop1");
        Assert.True(world.Press(R2 + "/pantalla1/popUpInicial/btnAceptar"));
    }

    static void Serve(World world, string screen, string target, params string[] foods)
    {
        foreach (string food in foods) world.Drag(R2 + "/" + screen + "/" + food, R2 + "/" + screen + "/" + target);
    }

    [Fact]
    public void Reto2BalancedPlateAndBasketAtFirstTryAddSixStarsAndOpenReto3()
    {
        using var world = new World();
        EnterReto2Plate(world);
        // Four foods on the plate at the first try raise 9 stars to 12.
        Serve(world, "pantalla2", "objetoBase", "frutas", "carne", "vegetales", "pasta");
        Assert.Equal("¡Bien hecho!", world.Text(R2 + "/pantalla2/popRetro/Text"));
        Assert.Equal("12", world.Text(R2 + "/pantalla2/estrellas/Text"));
        Assert.True(world.Press(R2 + "/pantalla2/popRetro/btnAceptar"));

        Assert.True(world.Press(R2 + "/pantalla3/popUpInicial/btnAceptar"));
        // Three foods in the basket add 3 more, for the 15 saved below.
        Serve(world, "pantalla3", "canasta", "pasta", "vegetales", "carne");
        Assert.Equal("¡Bien hecho!", world.Text(R2 + "/pantalla3/popRetro/Text"));
        Assert.True(world.Press(R2 + "/pantalla3/popRetro/btnAceptar"));
        Assert.True(world.Press(R2 + "/pantalla3/popUpFinal/btnAceptar"));

        Assert.Equal(15, PlayerPrefs.GetInt("od2_od7_estrellas"));
        Assert.True(world.Find("Oda2_7/reto3").activeSelf);
        world.Hears("Oda2_7", 1, "TerminarReto");
    }

    [Fact]
    public void Reto2AnUnbalancedPlateClearsItAndTheNextRightOneEarnsTwoStars()
    {
        using var world = new World();
        EnterReto2Plate(world);
        // Carne twice with galletas gives no feedback popup, and obj1's Image alpha drops to 0, so
        // the plate is cleared for another try.
        Serve(world, "pantalla2", "objetoBase", "carne", "galletas", "carne");
        Assert.False(world.Find(R2 + "/pantalla2/popRetro").activeSelf);
        Assert.Equal(0f, world.Find(R2 + "/pantalla2/obj1").GetComponent<Image>().color.a);

        Serve(world, "pantalla2", "objetoBase", "carne", "vegetales", "pasta");
        Assert.Equal("¡Bien hecho!", world.Text(R2 + "/pantalla2/popRetro/Text"));
        // A right plate after a wrong one earns 2 instead of 3, so 9 becomes 11.
        Assert.Equal("11", world.Text(R2 + "/pantalla2/estrellas/Text"));
    }

    static void EnterReto4Menu(World world, int stars)
    {
        Open(world, "Reto4", stars);
        world.Wait(0.5f);
        world.Talk(R4 + "/pantalla1/pop1");
        world.Talk(R4 + "/pantalla1/pop2");
        Assert.True(world.Press(R4 + "/pantalla1/pop/btnAceptar"));
    }

    [Fact]
    public void Reto4FullMenuThenShopForRestaurantUniformAndDecorationsOpensTheRestaurant()
    {
        using var world = new World();
        // 24 stars are enough for the restaurant, uniform and three decorations bought below.
        EnterReto4Menu(world, 24);
        string[] slots = { "c1", "c2", "c3", "c4", "c5", "c6", "b1", "b2" };
        // Eight dishes addressed as #9 to #16 go one each to slots c1 to c6, then b1 and b2.
        for (int i = 0; i < 8; i++) world.Drag(R4 + "/pantalla2/#" + (9 + i), R4 + "/pantalla2/" + slots[i]);
        // No junk-food popup appeared, so all eight dishes were accepted.
        Assert.False(world.Find(R4 + "/pantalla2/pop").activeSelf);
        Assert.True(world.Press(R4 + "/pantalla2/popRetro/btnAceptar"));

        Assert.True(world.Press(R4 + "/pantalla3/popInicio/btnAceptar"));
        Assert.True(world.Press(R4 + "/pantalla3/rest1"));
        Assert.True(world.Press(R4 + "/pantalla3/popMeseros/btnAceptar"));
        Assert.True(world.Press(R4 + "/pantalla3/uni2"));
        // Restaurant 1 with uniform 2 bring the stars from 24 down to 14.
        Assert.Equal("14", world.Text(R4 + "/pantalla3/estrellas/Text"));
        foreach (string deco in new[] { "deco1", "deco2", "deco4" })
        {
            Assert.True(world.Press(R4 + "/pantalla3/popDecoraciones/btnDecorar"));
            Assert.True(world.Press(R4 + "/pantalla3/" + deco));
        }
        // The three decorations use up the remaining 14 stars.
        Assert.Equal("0", world.Text(R4 + "/pantalla3/estrellas/Text"));
        // A bought decoration is tinted to 77/255 grey.
        Assert.Equal(new Color(77f / 255f, 77f / 255f, 77f / 255f, 1f), world.Find(R4 + "/pantalla3/deco1").GetComponent<Image>().color);
        Assert.True(world.Press(R4 + "/pantalla3/popDecoraciones/btnInaugurar"));

        // The finale shows each bought item and hides decoration 3, which was not bought.
        foreach (string shown in new[] { "restas/1", "uniformes/2", "decoraciones/1", "decoraciones/2", "decoraciones/4" })
            Assert.True(world.Find(R4 + "/pantalla3/final/" + shown).activeSelf, shown);
        Assert.False(world.Find(R4 + "/pantalla3/final/decoraciones/3").activeSelf);
        // The finale takes 6.5 s before its popup can be accepted.
        world.Wait(6.5f);
        Assert.True(world.Press(R4 + "/pantalla3/popFinal/btnAceptar"));

        Assert.Equal(0, PlayerPrefs.GetInt("od2_od7_estrellas"));
        Assert.False(world.Find("Oda2_7/reto4").activeSelf);
        Assert.True(world.Find("Oda2_7/retoFinal").activeSelf);
    }

    [Fact]
    public void Reto4AJunkDishGoesBackAndWithTooFewStarsTheShopSendsHome()
    {
        using var world = new World();
        // Starts the shop with only 5 stars.
        EnterReto4Menu(world, 5);
        world.Drag(R4 + "/pantalla2/mal_tocino", R4 + "/pantalla2/c1");
        Assert.True(world.Find(R4 + "/pantalla2/pop").activeSelf);
        // A junk dish dropped on a slot is sent back to its local start at (-150, -350, 0) and
        // raises the warning popup.
        Assert.Equal(new Vector3(-150, -350, 0), world.Find(R4 + "/pantalla2/mal_tocino").transform.localPosition);
        Assert.True(world.Press(R4 + "/pantalla2/pop/btnAceptar"));
        string[] slots = { "c1", "c2", "c3", "c4", "c5", "c6", "b1", "b2" };
        for (int i = 0; i < 8; i++) world.Drag(R4 + "/pantalla2/#" + (9 + i), R4 + "/pantalla2/" + slots[i]);
        Assert.True(world.Press(R4 + "/pantalla2/popRetro/btnAceptar"));
        Assert.True(world.Press(R4 + "/pantalla3/popInicio/btnAceptar"));

        Assert.True(world.Press(R4 + "/pantalla3/rest1"));
        // Restaurant 1 costs more than 5 stars, so popSin shows and no purchase is made.
        Assert.True(world.Find(R4 + "/pantalla3/popSin").activeSelf);
        Assert.True(world.Press(R4 + "/pantalla3/popSin/btnAceptar"));
        Assert.True(world.Press(R4 + "/pantalla3/rest4"));
        Assert.True(world.Press(R4 + "/pantalla3/popMeseros/btnAceptar"));
        // Restaurant 4 goes through, but after the waiter popup popSinEs shows, and accepting it
        // sends the player home.
        Assert.True(world.Find(R4 + "/pantalla3/popSinEs").activeSelf);
        Assert.True(world.Press(R4 + "/pantalla3/popSinEs/btnAceptar"));

        Assert.True(world.Find("Oda2_7(Clone)/portada").activeSelf);
        // The station now lives under "Oda2_7(Clone)", and Find throws ArgumentException for the
        // old "Oda2_7" root.
        Assert.Throws<System.ArgumentException>(() => world.Find("Oda2_7"));
    }

    [Fact]
    public void ProyectoPagesThroughTheFourStepsAndGoesBackToThePortada()
    {
        using var world = new World();
        Open(world, "Proyecto");
        const string P = "Oda2_7/proyecto/Canvas/pantalla1";
        world.Hears("Oda2_7", 0, "Fondoevaluacion");
        Assert.True(world.Press(P + "/pantallaInicio/Button"));
        world.Talk(P + "/pop1");
        // The second bubble is talked through with a 2.5 s wait before the steps popup is checked.
        world.Talk(P + "/pop2", 2.5f);
        Assert.True(world.Find(P + "/pop").activeSelf);
        Assert.True(world.Press(P + "/pop/btnSiguiente"));
        Assert.True(world.Press(P + "/pop/btnSiguiente"));
        // Two steps forward and one back land on img2.
        Assert.True(world.Press(P + "/pop/btnAtras"));
        Assert.True(world.Find(P + "/pop/img2").activeSelf);
        Assert.True(world.Press(P + "/pop/btnSiguiente"));
        Assert.True(world.Press(P + "/pop/btnSiguiente"));
        Assert.True(world.Find(P + "/pop/img4").activeSelf);
        // On the fourth and last step the forward button reads "Terminar", and pressing it closes
        // the project.
        Assert.Equal("Terminar", world.Text(P + "/pop/btnSiguiente/#0"));
        Assert.StartsWith("Elaboren un cartel", world.Text(P + "/pop/Text"));
        Assert.True(world.Press(P + "/pop/btnSiguiente"));

        // The project is left for the portada under the clone root.
        Assert.True(world.Find("Oda2_7(Clone)/portada").activeSelf);
        Assert.False(world.Find("Oda2_7(Clone)/proyecto").activeSelf);
    }
}

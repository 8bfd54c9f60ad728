/*
 * Tests of the app shell against the test server. They cover sign-in success, refusal and network
 * failure; Home's subject headers and station rows; the panel listing a station's attempts;
 * downloading and opening a station; the help and settings panels; and logout, accepted or
 * refused. Each test creates a World, usually signs in through it, and inspects the active scene,
 * PlayerPrefs and the components found with FindObjectsOfType. Alerts are read through AlertText
 * and dismissed by tapping upAceptar through Tk.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class ShellTests
{
    /// <summary>
    /// Returns the message of the last Alerta that FindObjectsOfType lists. Tests that need exactly
    /// one alert assert that separately.
    /// </summary>
    static string AlertText()
    {
        return Object.FindObjectsOfType<Alerta>().Last().message.text;
    }

    /// <summary>
    /// Posts an attempt straight to the server's user/saveReto endpoint with fixed fields for user
    /// 1 and requires the reply "1". This way the attempt exists before any sign-in reads it.
    /// </summary>
    static void SaveAttempt(World world, string idOda, string horaI, string calificacion)
    {
        var form = new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["idCola"] = "1", ["horaI"] = horaI, ["horaF"] = "09:10", ["usuario"] = "1",
            ["idOda"] = idOda, ["calificacion"] = calificacion, ["fecha"] = "13-12-2026",
        });
        using var client = new HttpClient();
        Assert.Equal("1", client.PostAsync(world.Server.Url + "user/saveReto", form).Result.Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void SignInStoresTheUserAndStationsAndGoesHome()
    {
        using var world = new World();
        world.SignIn();
        Assert.Equal("Home", Engine.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("IdUsuario"));
        Assert.Equal(world.Server.Url, PlayerPrefs.GetString("Server"));
        Assert.Contains("\"idEstacion\":6", PlayerPrefs.GetString("Estaciones"));
    }

    [Fact]
    public void RefusedSignInShowsTheServersErrorAndStays()
    {
        using var world = new World();
        world.SignIn("alumno", "mala");
        Assert.Equal("Login", Engine.ActiveScene);
        Assert.Equal("Usuario o contraseña incorrectos.", AlertText());
        Assert.False(PlayerPrefs.HasKey("IdUsuario"));
    }

    [Fact]
    public void SignInWithTheServerDownShowsTheNetworkError()
    {
        using var world = new World();
        // Starting and then disposing a server leaves an address with nothing answering, so the
        // sign-in fails on the network.
        world.Server = Server.GameServer.Start();
        world.Server.Dispose();
        world.SignIn();
        Assert.Equal("Login", Engine.ActiveScene);
        // Only some message is required here, not a particular text.
        Assert.False(string.IsNullOrEmpty(AlertText()));
        world.Tk("Alerta(Clone)", "upAceptar");
        Assert.Empty(Object.FindObjectsOfType<Alerta>());
        world.Server = null;
    }

    [Fact]
    public void HomeListsASubjectHeaderAndARowPerStation()
    {
        using var world = new World();
        world.SignIn();
        var headers = Object.FindObjectsOfType<filaAsignatura>();
        var rows = Object.FindObjectsOfType<filaEstacion>();
        // Counts the distinct subjects among stations whose usuarios include user 1. Home must
        // show one header per subject and one row per such station.
        int subjects = world.Server.Stations.Where(s => s.usuarios.Contains(1)).Select(s => s.asignatura).Distinct().Count();
        Assert.Equal(subjects, headers.Length);
        Assert.Equal(world.Server.Stations.Count(s => s.usuarios.Contains(1)), rows.Length);
        Assert.Contains(headers, h => h.title.text == "Estaciones didácticas de Ciencias Naturales");
    }

    [Fact]
    public void AStationsAttemptsShowInTheDetailPanel()
    {
        using var world = new World();
        // The server is started before SignIn so the attempt can be saved before Home loads.
        world.Server = Server.GameServer.Start();
        SaveAttempt(world, "6", "08:30", "7");
        world.SignIn();
        filaEstacion row = Object.FindObjectsOfType<filaEstacion>().First(r => r.title.text == "ODA 2.1");
        Assert.True(row.botonDetalle.activeSelf);
        // The attempt was saved with idOda 6 and is expected under the ODA 2.1 row. ODA 2.2 has no
        // attempt and shows no detail button.
        Assert.False(Object.FindObjectsOfType<filaEstacion>().First(r => r.title.text == "ODA 2.2").botonDetalle.activeSelf);
        // Calls clickDetalle by name, then one frame lets the panel open.
        Engine.CallByName(row, "clickDetalle", null);
        world.Frames(1);
        Home2 home = Camera.main.GetComponent<Home2>();
        Assert.True(home.detalle.activeSelf);
        filaReto reto = Object.FindObjectsOfType<filaReto>().Single();
        Assert.Equal(("1", "13-12-2026", "08:30", "09:10", "7/10"), (reto.intento.text, reto.fecha.text, reto.inicio.text, reto.termino.text, reto.calif.text));
        world.Tk("Main Camera", "upCerrarDetalle");
        Assert.False(home.detalle.activeSelf);
    }

    [Fact]
    public void OpeningAStationDownloadsItsPackageAndLoadsItsScene()
    {
        using var world = new World();
        world.SignIn();
        world.OpenStation("Oda2_1");
        Assert.Equal("Oda2_1", Engine.ActiveScene);
        // Opening ODA 2.1 stores 6 as IdOda and 1 as IdMiembro, and the package's files are
        // written to the world's data directory.
        Assert.Equal(6, PlayerPrefs.GetInt("IdOda"));
        Assert.Equal(1, PlayerPrefs.GetInt("IdMiembro"));
        Assert.True(File.Exists(Path.Combine(world.DataDir, "Tropical_Jazz_Paradise.ogg")));
    }

    [Fact]
    public void AMissingPackageShowsAnAlertAndStaysHome()
    {
        using var world = new World();
        world.SignIn();
        // Renaming the package on the server makes its download answer 404, which the alert
        // reports.
        world.Server.Stations.First(s => s.paquete == "Oda2_1").paquete = "Perdida";
        world.OpenStation("Perdida");
        Assert.Equal("Home", Engine.ActiveScene);
        Assert.StartsWith("No se pudo descargar la estación: 404", AlertText());
    }

    [Fact]
    public void HelpAndSettingsPanelsOpenAndCloseAndInicioGoesHome()
    {
        using var world = new World();
        world.SignIn();
        Home2 home = Camera.main.GetComponent<Home2>();
        // Command takes the same tk syntax that Tk uses and reports whether it succeeded.
        Assert.True(world.Command("tk \"Main Camera\" upAbrirAyuda"));
        Assert.True(home.ayuda.activeSelf);
        world.Tk("Main Camera", "upCerrarAyuda");
        world.Tk("Main Camera", "upAbrirConf");
        Assert.True(home.config.activeSelf && !home.ayuda.activeSelf);
        world.Tk("Main Camera", "upCerrarConfig");
        Assert.False(home.config.activeSelf);
        world.Tk("Main Camera", "upInicio");
        Assert.Equal("Home", Engine.ActiveScene);
        // Inicio reloads Home, so the camera carries a new Home2 instance.
        Assert.NotSame(home, Camera.main.GetComponent<Home2>());
    }

    [Fact]
    public void LogoutForgetsTheUserAndTheAlertGoesToLogin()
    {
        using var world = new World();
        world.SignIn();
        world.Tk("Main Camera", "upCerrarSesion");
        world.Frames(2);
        Assert.Equal("Sesión cerrada correctamente.", AlertText());
        Assert.False(PlayerPrefs.HasKey("IdUsuario"));
        Assert.Single(Object.FindObjectsOfType<Alerta>());
        world.Tk("Alerta(Clone)", "upAceptar");
        world.Frames(1);
        Assert.Equal("Login", Engine.ActiveScene);
    }

    [Fact]
    public void LogoutRefusedByTheServerKeepsTheUserSignedIn()
    {
        using var world = new World();
        world.SignIn();
        // A user id the server does not know makes it refuse the logout, so the stored id stays.
        PlayerPrefs.SetInt("IdUsuario", 99);
        world.Tk("Main Camera", "upCerrarSesion");
        world.Frames(2);
        Assert.Equal("Usuario desconocido.", AlertText());
        Assert.True(PlayerPrefs.HasKey("IdUsuario"));
        world.Tk("Alerta(Clone)", "upAceptar");
        world.Frames(1);
        Assert.Equal("Home", Engine.ActiveScene);
    }
}

// Stand-in for the game's server (not the real one): a small HttpListener on 127.0.0.1 that
// answers the requests the scripts make, with the form fields they send. Its data lives in
// memory, seeded from ServerData/seed.json (users, the shop's packages and who has access to
// them) and ServerData/stations/*.json (one station
// each: id, subject, title, package, the sounds its package holds, the users who see it).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace Server
{
    public sealed class GameServer : IDisposable
    {
        public sealed class User { public int id; public string usuario, password, nombre; }

        public sealed class Station
        {
            public int idEstacion;
            public string asignatura, titulo, paquete;
            public List<string> sonidos = new List<string>();
            public List<int> usuarios = new List<int>();
        }

        public sealed class Licencia { public int idLicencia, usuarios, costo; }
        public sealed class Tipo { public int idTipo; public string NombreTipo; }

        /// <summary>A package of the shop: "producto" is the store's product id before the number of users.</summary>
        public sealed class Paquete
        {
            public int idPaquete;
            public string titulo, descripcion, producto;
            public List<Licencia> licencias = new List<Licencia>();
            public List<Tipo> tipos = new List<Tipo>();
        }

        public sealed class Acceso { public int usuario, idPaquete; }
        public sealed class Factura { public int idFactura, usuario, idPaquete, idLicencia, costo; public bool pagada; }

        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();
        readonly List<Dictionary<string, string>> attempts = new List<Dictionary<string, string>>();

        public readonly List<User> Users = new List<User>();
        public readonly List<Station> Stations = new List<Station>();
        public readonly List<Paquete> Paquetes = new List<Paquete>();
        public readonly List<Acceso> Accesos = new List<Acceso>();
        readonly List<Factura> facturas = new List<Factura>();

        /// <summary>The base address, ending in "/".</summary>
        public string Url { get; private set; }

        /// <summary>The attempts that user/saveReto stored, each as its form fields.</summary>
        public IReadOnlyList<Dictionary<string, string>> Attempts
        {
            get { lock (gate) return attempts.Select(a => new Dictionary<string, string>(a)).ToList(); }
        }

        /// <summary>Starts a server on a free port of 127.0.0.1, seeded from the files beside it.</summary>
        public static GameServer Start()
        {
            var server = new GameServer();
            server.Seed(Path.Combine(AppContext.BaseDirectory, "ServerData"));
            int port = FreePort();
            server.Url = "http://127.0.0.1:" + port + "/";
            server.listener.Prefixes.Add(server.Url);
            server.listener.Start();
            new Thread(server.Serve) { IsBackground = true }.Start();
            return server;
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Seed(string dir)
        {
            var options = new JsonSerializerOptions { IncludeFields = true };
            JsonNode seed = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "seed.json")));
            Users.AddRange(seed["usuarios"].Deserialize<List<User>>(options));
            Paquetes.AddRange(seed["paquetes"].Deserialize<List<Paquete>>(options));
            Accesos.AddRange(seed["accesos"].Deserialize<List<Acceso>>(options));
            foreach (string file in Directory.GetFiles(Path.Combine(dir, "stations"), "*.json").OrderBy(f => f))
                Stations.Add(JsonSerializer.Deserialize<Station>(File.ReadAllText(file), options));
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string path = context.Request.Url.AbsolutePath.TrimStart('/');
                Dictionary<string, string> form = ReadForm(context.Request);
                byte[] body;
                string type = "application/json; charset=utf-8";
                lock (gate)
                {
                    switch (path)
                    {
                        case "user/login": body = Text(Login(form)); break;
                        case "user/logout": body = Text(Logout(form)); break;
                        case "user/saveReto": body = Text(SaveReto(form)); type = "text/plain; charset=utf-8"; break;
                        case "user/paquetes": body = Text(PaquetesDe(form)); break;
                        case "user/licencias": body = Text(LicenciasDe(form)); break;
                        case "user/factura": body = Text(CrearFactura(form)); break;
                        case "user/ligarCompra": body = Text(LigarCompra(form)); break;
                        default:
                            body = Package(path);
                            type = "application/zip";
                            if (body == null) { response.StatusCode = 404; body = Text("Not found"); type = "text/plain"; }
                            break;
                    }
                }
                response.ContentType = type;
                response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                response.StatusCode = 500;
                byte[] body = Text(e.Message);
                response.OutputStream.Write(body, 0, body.Length);
            }
            finally { response.Close(); }
        }

        static byte[] Text(string s) { return Encoding.UTF8.GetBytes(s); }

        static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            var form = new Dictionary<string, string>();
            if (!request.HasEntityBody) return form;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        static string Field(Dictionary<string, string> form, string key)
        {
            return form.TryGetValue(key, out string v) ? v : "";
        }

        static string Error(string message) { return new JsonObject { ["error"] = message }.ToJsonString(); }

        User FindUser(string id) { return Users.FirstOrDefault(u => u.id.ToString() == id); }

        // Sign-in: the user's id and the stations that user sees (grouped by subject), each with
        // the attempts stored for that user.
        string Login(Dictionary<string, string> form)
        {
            User user = Users.FirstOrDefault(u => u.usuario == Field(form, "usuario") && u.password == Field(form, "password"));
            if (user == null) return Error("Usuario o contraseña incorrectos.");
            var list = new JsonArray();
            foreach (Station s in Stations.Where(s => s.usuarios.Contains(user.id)).OrderBy(s => s.asignatura, StringComparer.Ordinal).ThenBy(s => s.idEstacion))
            {
                var retos = new JsonArray();
                foreach (var a in attempts.Where(a => Field(a, "usuario") == user.id.ToString() && Field(a, "idOda") == s.idEstacion.ToString()))
                    retos.Add(new JsonObject { ["f"] = Field(a, "fecha"), ["i"] = Field(a, "horaI"), ["t"] = Field(a, "horaF"), ["c"] = Field(a, "calificacion") });
                list.Add(new JsonObject
                {
                    ["asignatura"] = s.asignatura,
                    ["titulo"] = s.titulo,
                    ["ruta"] = "odas/" + s.paquete + ".zip",
                    ["idEstacion"] = s.idEstacion,
                    ["retos"] = retos,
                });
            }
            return new JsonObject { ["id"] = user.id, ["nombre"] = user.nombre, ["estaciones"] = list }.ToJsonString();
        }

        string Logout(Dictionary<string, string> form)
        {
            if (FindUser(Field(form, "usuario")) == null) return Error("Usuario desconocido.");
            return new JsonObject { ["mensaje"] = "Sesión cerrada correctamente." }.ToJsonString();
        }

        // Stores the attempt and answers its idCola, which the app takes as the receipt that lets
        // it drop the record from its queue.
        string SaveReto(Dictionary<string, string> form)
        {
            foreach (string key in new[] { "idCola", "horaI", "horaF", "usuario", "idOda", "calificacion", "fecha" })
                if (Field(form, key).Length == 0) return Error("Falta el campo " + key + ".");
            if (FindUser(Field(form, "usuario")) == null) return Error("Usuario desconocido.");
            if (!Stations.Any(s => s.idEstacion.ToString() == Field(form, "idOda"))) return Error("Estación desconocida.");
            attempts.Add(new Dictionary<string, string>(form));
            return Field(form, "idCola");
        }

        // The shop's packages, each with access 1 when the user has it, else 0.
        string PaquetesDe(Dictionary<string, string> form)
        {
            User user = FindUser(Field(form, "usuario"));
            if (user == null) return Error("Usuario desconocido.");
            var list = new JsonArray();
            foreach (Paquete p in Paquetes)
                list.Add(new JsonObject
                {
                    ["idPaquete"] = p.idPaquete,
                    ["titulo"] = p.titulo,
                    ["descripcion"] = p.descripcion,
                    ["producto"] = p.producto,
                    ["access"] = Accesos.Any(a => a.usuario == user.id && a.idPaquete == p.idPaquete) ? 1 : 0,
                });
            return new JsonObject { ["paquetes"] = list }.ToJsonString();
        }

        Paquete FindPaquete(string id) { return Paquetes.FirstOrDefault(p => p.idPaquete.ToString() == id); }

        // A package's licence options and payment types.
        string LicenciasDe(Dictionary<string, string> form)
        {
            Paquete p = FindPaquete(Field(form, "idPaquete"));
            if (p == null) return Error("Paquete desconocido.");
            var options = new JsonSerializerOptions { IncludeFields = true };
            return new JsonObject
            {
                ["licencias"] = JsonSerializer.SerializeToNode(p.licencias, options),
                ["tipos"] = JsonSerializer.SerializeToNode(p.tipos, options),
            }.ToJsonString();
        }

        // An unpaid invoice for the package's licence of that many users; answers its idFactura.
        string CrearFactura(Dictionary<string, string> form)
        {
            User user = FindUser(Field(form, "usuario"));
            if (user == null) return Error("Usuario desconocido.");
            Paquete p = FindPaquete(Field(form, "idPaquete"));
            if (p == null) return Error("Paquete desconocido.");
            Licencia l = p.licencias.FirstOrDefault(x => x.usuarios.ToString() == Field(form, "usuarios"));
            if (l == null) return Error("El paquete no tiene una licencia de " + Field(form, "usuarios") + " usuarios.");
            var f = new Factura { idFactura = facturas.Count + 1, usuario = user.id, idPaquete = p.idPaquete, idLicencia = l.idLicencia, costo = l.costo };
            facturas.Add(f);
            return new JsonObject { ["idFactura"] = f.idFactura }.ToJsonString();
        }

        // A paid invoice: marks it paid and gives its user access to its package.
        string LigarCompra(Dictionary<string, string> form)
        {
            Factura f = facturas.FirstOrDefault(x => x.idFactura.ToString() == Field(form, "idFactura") && x.usuario.ToString() == Field(form, "usuario"));
            if (f == null) return Error("Factura desconocida.");
            if (f.pagada) return Error("La factura ya está ligada a una compra.");
            f.pagada = true;
            if (!Accesos.Any(a => a.usuario == f.usuario && a.idPaquete == f.idPaquete))
                Accesos.Add(new Acceso { usuario = f.usuario, idPaquete = f.idPaquete });
            Paquete p = FindPaquete(f.idPaquete.ToString());
            int usuarios = p.licencias.First(l => l.idLicencia == f.idLicencia).usuarios;
            return new JsonObject { ["mensaje"] = "Compra registrada: " + p.titulo + ", " + usuarios + (usuarios == 1 ? " usuario." : " usuarios.") }.ToJsonString();
        }

        // A station's package: a zip of its sounds (blank placeholders: the art and sound are not
        // part of this stand-in).
        byte[] Package(string path)
        {
            Station s = Stations.FirstOrDefault(x => path == "odas/" + x.paquete + ".zip");
            if (s == null) return null;
            var buffer = new MemoryStream();
            using (var zip = new ZipArchive(buffer, ZipArchiveMode.Create, true))
                foreach (string sound in s.sonidos.Distinct())
                    zip.CreateEntry(sound + ".ogg");
            return buffer.ToArray();
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        }
    }
}

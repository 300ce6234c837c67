// Stands in for the app's back-end: serves it on LORDALIA_SERVER_URL (default http://127.0.0.1:5080).
Lordalia.Server.ServerHost.Build(Environment.GetEnvironmentVariable("LORDALIA_SERVER_URL") ?? "http://127.0.0.1:5080").Run();

/*
 * Boots the module graph, creates the SQLite schema if missing inside a disposed scope, then
 * serves mapped controllers.
 */
using Zalvotia.Ics.HighFormwork;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddApplication<HighFormworkHttpApiHostModule>();
var app = builder.Build();
using (var scope = app.Services.CreateScope()) scope.ServiceProvider.GetRequiredService<HighFormworkDbContext>().Database.EnsureCreated();
app.MapControllers();
app.Run();

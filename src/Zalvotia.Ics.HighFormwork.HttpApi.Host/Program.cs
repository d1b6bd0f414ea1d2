using Zalvotia.Ics.HighFormwork;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddApplication<HighFormworkHttpApiHostModule>();
var app = builder.Build();
app.Services.CreateScope().ServiceProvider.GetRequiredService<HighFormworkDbContext>().Database.EnsureCreated();
app.MapControllers();
app.Run();

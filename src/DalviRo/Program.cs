/*
 * Builds and runs the web back end. Autofac holds the services that ServiceModule registers for
 * the Sellenix:Server address, and Serilog logs to the console. Controllers, data protection,
 * AutoMapper and Swagger are also added.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using DalviRo;
using DalviRo.Logging;
using DalviRo.Services;
using Microsoft.AspNetCore.DataProtection;
using Serilog;

var builder = WebApplication.CreateBuilder(args);

builder.Host.UseServiceProviderFactory(new AutofacServiceProviderFactory());
builder.Host.ConfigureContainer<ContainerBuilder>((context, container) =>
	container.RegisterModule(new ServiceModule(context.Configuration["Sellenix:Server"]!)));
builder.Host.UseSerilog((context, logger) => logger
	.ReadFrom.Configuration(context.Configuration)
	.Enrich.WithCaller()
	.Enrich.WithThreadId()
	.WriteTo.Console(outputTemplate: "[{Timestamp:HH:mm:ss} {Level:u3}] ({ThreadId}) {Caller}: {Message:lj}{NewLine}{Exception}"),
	preserveStaticLogger: true);

builder.Services.AddControllers()
	.AddJsonOptions(options => options.JsonSerializerOptions.Converters.Add(new TimeSpanToStringConverter()));
builder.Services.AddHttpContextAccessor();
// The application name is part of what isolates protected data, so values made by the protect
// command unprotect only in this application.
builder.Services.AddDataProtection().SetApplicationName("DalviRo");
builder.Services.AddAutoMapper(config => config.AddProfile<MappingProfile>());
builder.Services.AddSwaggerGen();

var app = builder.Build();

// "protect TEXT" prints TEXT protected for the Sellenix:Password setting and exits.
if (args is ["protect", var text])
{
	// The "AppSettings" purpose must match the one the install key filter uses to unprotect the
	// server ticket.
	Console.WriteLine(app.Services.GetRequiredService<IDataProtectionProvider>().CreateProtector("AppSettings").Protect(text));
	return;
}

// Unhandled exceptions are re-executed on /Error. The tests reach it through server faults and
// unreachable servers.
app.UseExceptionHandler("/Error");
app.UseSwagger();
app.UseSwaggerUI();
app.MapControllers();

app.Run();

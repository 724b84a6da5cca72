// Stand-in for the trip-offers web service: starts it on 127.0.0.1, e.g. `dotnet run -- --port 5080 --code <FUNCTION_CODE>`.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;

namespace TripOffersService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var config = new ConfigurationBuilder().AddCommandLine(args).Build();
            var port = int.Parse(config["port"] ?? "5080");
            TripOffersApp.Build(port, config["code"], new TripOffersStore()).Run();
        }
    }
}

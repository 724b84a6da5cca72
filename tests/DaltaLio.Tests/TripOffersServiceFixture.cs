using DaltaLio.SDK;
using Microsoft.AspNetCore.Builder;
using SVInfrastructure.SvShared;
using System;
using System.Linq;
using System.Threading.Tasks;
using TripOffersService;
using Xunit;

namespace DaltaLio.Tests
{
    /// <summary>
    /// Runs the trip-offers stand-in in this process on a free loopback port and points
    /// AppEnvironment at it through its URL setting.
    /// </summary>
    public sealed class TripOffersServiceFixture : IAsyncLifetime
    {
        private WebApplication _app;

        public TripOffersStore Store { get; } = new TripOffersStore();
        public TripOfferTool Tool { get; private set; }

        public async Task InitializeAsync()
        {
            _app = TripOffersApp.Build(0, AppEnvironment.DEVELOPMENT.FunctionCode, Store);
            await _app.StartAsync();
            Environment.SetEnvironmentVariable(AppEnvironment.URL_SETTING, _app.Urls.First());
            Tool = new TripOfferTool(AppEnvironment.DEVELOPMENT);
        }

        public async Task DisposeAsync()
        {
            Environment.SetEnvironmentVariable(AppEnvironment.URL_SETTING, null);
            await _app.DisposeAsync();
        }
    }
}

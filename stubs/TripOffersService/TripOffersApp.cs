// Stand-in for the trip-offers web service: its HTTP endpoints on 127.0.0.1, answering in the envelope that the client parses.
using DaltaLio.Models;
using DaltaLio.Models.Enums;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace TripOffersService
{
    public static class TripOffersApp
    {
        private const string DATE_FORMAT = "MM-dd-yyyy HH:mm:ss";

        /// <summary>
        /// Port 0 takes a free port; after StartAsync, the app's Urls name it. A null function code
        /// lets any code pass.
        /// </summary>
        public static WebApplication Build(int port, string functionCode, TripOffersStore store)
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            builder.Logging.ClearProviders();
            var app = builder.Build();

            // Every call carries the function code in the query and the caller's API key in
            // X-API_KEY; without them the answer is an empty 401.
            app.Use(async (ctx, next) =>
            {
                if ((functionCode != null && ctx.Request.Query["code"] != functionCode) || string.IsNullOrEmpty(ApiKey(ctx)))
                {
                    ctx.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }
                await next();
            });

            app.MapPost("/api/Trip/offers", ctx => Answer(ctx, async () =>
                store.Publish(ApiKey(ctx), await Body<TripModelDetailed>(ctx))));

            app.MapGet("/api/Trip/offers", ctx => Answer(ctx, () =>
                Task.FromResult<object>(store.ListForApiKey(ApiKey(ctx), Int(ctx.Request.Query, "page", 1)))));

            app.MapGet("/api/Trip/offers/{clientId:int}/{providerType?}", ctx => Answer(ctx, () =>
            {
                var query = ctx.Request.Query;
                ProviderType? providerType = null;
                if (ctx.Request.RouteValues["providerType"] is string typeName)
                {
                    if (!Enum.TryParse(typeName, true, out ProviderType parsed))
                        throw TripOffersException.BadRequest($"Unknown provider type {typeName}");
                    providerType = parsed;
                }
                return Task.FromResult<object>(store.ListForClient(
                    Convert.ToInt32(ctx.Request.RouteValues["clientId"], CultureInfo.InvariantCulture),
                    providerType, query["providername"], Date(query, "tripfromdateutc"), Date(query, "triptodateutc"),
                    Flag(query, "includeaccepted"), Flag(query, "includerejected"), Flag(query, "includeavailable"),
                    Int(query, "page", 1), Int(query, "pagesize", TripOffersStore.API_KEY_PAGE_SIZE)));
            }));

            app.MapGet("/api/Trip/offers-provider/{tripGuid:guid}", ctx => Answer(ctx, () =>
                Task.FromResult<object>(store.Get(ApiKey(ctx), TripGuid(ctx)))));

            app.MapDelete("/api/Trip/offers-provider/{tripGuid:guid}", ctx => Answer(ctx, () =>
                Task.FromResult<object>(store.Withdraw(ApiKey(ctx), TripGuid(ctx)))));

            app.MapPost("/api/Trip/offers-provider/{tripGuid:guid}", ctx => Answer(ctx, async () =>
                store.Update(ApiKey(ctx), TripGuid(ctx), await Body<UpdateTripOfferModel>(ctx))));

            app.MapPost("/api/Trip/offers-assign/{tripGuid:guid}", ctx => Answer(ctx, async () =>
                store.Assign(ApiKey(ctx), TripGuid(ctx), await Body<TripAssignmentDetailsModel>(ctx))));

            app.MapPost("/api/Trip/offers-reject/{tripGuid:guid}", ctx => Answer(ctx, async () =>
                store.Reject(ApiKey(ctx), TripGuid(ctx), await Body<TripRejectionDetailsModel>(ctx))));

            app.MapGet("/api/spacetype", ctx => Answer(ctx, () => Task.FromResult<object>(store.SpaceTypes)));

            app.MapPost("/api/Trip/sv/{assignmentId:int}", ctx => Answer(ctx, () =>
            {
                store.CreateScheduledTrip(Convert.ToInt32(ctx.Request.RouteValues["assignmentId"], CultureInfo.InvariantCulture));
                return Task.FromResult<object>(null);
            }));

            return app;
        }

        /// <summary>
        /// The envelope: Status, IsError, ErrorMessage and, on success, Data.
        /// </summary>
        private class Reply
        {
            public string Status { get; set; }
            public bool IsError { get; set; }
            public string ErrorMessage { get; set; }
            public object Data { get; set; }
        }

        private static async Task Answer(HttpContext ctx, Func<Task<object>> work)
        {
            Reply reply;
            try
            {
                reply = new Reply { Status = "OK", Data = await work() };
            }
            catch (TripOffersException exc)
            {
                ctx.Response.StatusCode = exc.StatusCode;
                reply = new Reply { Status = exc.Status, IsError = true, ErrorMessage = exc.Message };
            }
            ctx.Response.ContentType = "application/json";
            await ctx.Response.WriteAsync(JsonConvert.SerializeObject(reply));
        }

        private static string ApiKey(HttpContext ctx) => ctx.Request.Headers["X-API_KEY"];

        private static Guid TripGuid(HttpContext ctx) => Guid.Parse((string)ctx.Request.RouteValues["tripGuid"]);

        /// <summary>
        /// The client sends its JSON as text/plain, so the body is read as it comes.
        /// </summary>
        private static async Task<T> Body<T>(HttpContext ctx) where T : class
        {
            string json;
            using (var reader = new StreamReader(ctx.Request.Body))
                json = await reader.ReadToEndAsync();
            try
            {
                var model = JsonConvert.DeserializeObject<T>(json);
                if (model != null) return model;
            }
            catch (JsonException) { }
            throw TripOffersException.BadRequest($"The body is not a {typeof(T).Name}");
        }

        private static int Int(IQueryCollection query, string name, int missing)
        {
            if (StringValues.IsNullOrEmpty(query[name])) return missing;
            if (!int.TryParse(query[name], NumberStyles.Integer, CultureInfo.InvariantCulture, out var value))
                throw TripOffersException.BadRequest($"{name} is not a number");
            return value;
        }

        private static DateTime Date(IQueryCollection query, string name)
        {
            if (!DateTime.TryParseExact(query[name], DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value))
                throw TripOffersException.BadRequest($"{name} is not a date as {DATE_FORMAT}");
            return value;
        }

        /// <summary>
        /// A flag not sent counts as true.
        /// </summary>
        private static bool Flag(IQueryCollection query, string name)
        {
            if (StringValues.IsNullOrEmpty(query[name])) return true;
            if (!bool.TryParse(query[name], out var value)) throw TripOffersException.BadRequest($"{name} is not true or false");
            return value;
        }
    }
}

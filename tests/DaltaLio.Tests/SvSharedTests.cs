/*
 * Unit tests for three pieces of the shared library. SignalRService must put a JSON copy of its
 * message on the queue named "signalr", and the SHADataEncryption helpers must match hashes
 * computed directly with the platform's crypto classes. The state list must hold a placeholder
 * followed by unique abbreviations. The queue test swaps the Azure queue for an in-memory
 * recorder, so none of these tests needs storage or a network.
 */
using Newtonsoft.Json;
using SVInfrastructure.SvShared;
using SVInfrastructure.SvShared.Azure;
using SVInfrastructure.SvShared.Encryption;
using SVInfrastructure.SvShared.SignalR;
using SVInfrastructure.SvShared.SignalR.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace DaltaLio.Tests
{
    public class SvSharedTests
    {
        /// <summary>
        /// Records each queue name and payload it is handed and completes at once, so the test can
        /// inspect what SignalRService sent.
        /// </summary>
        private class RecordingQueue : IAzQueue
        {
            public List<(string Queue, string Message)> Sent { get; } = new List<(string, string)>();

            public Task EnqueueAsync(string queueName, string message, CancellationToken cancellationToken = default)
            {
                Sent.Add((queueName, message));
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task SignalRServicePutsMessageOnSignalRQueue()
        {
            var queue = new RecordingQueue();

            await new SignalRService(queue).EnqueueSignalRMessageAsync(new SignalRQueueMessage { Action = "location", RunId = 4, Lat = 39.1 });

            // Assert.Single fails if the service enqueued zero messages or several, not only if it
            // enqueued a wrong one.
            var sent = Assert.Single(queue.Sent);
            Assert.Equal("signalr", sent.Queue);
            var message = JsonConvert.DeserializeObject<SignalRQueueMessage>(sent.Message);
            Assert.Equal("location", message.Action);
            Assert.Equal(4, message.RunId);
            Assert.Equal(39.1, message.Lat);
        }

        [Fact]
        public void SHADataEncryptionHashesChecksumAndHmac()
        {
            var salt = Encoding.UTF8.GetBytes("salt");
            // The expected side fixes the parameters: PBKDF2 over the UTF-8 salt, 10000 iterations
            // and a 32-byte key, Base64-encoded.
            Assert.Equal(Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2("secret", salt, 10000, HashAlgorithmName.SHA512, 32)),
                SHADataEncryption.GetHash512("secret", "salt"));
            Assert.Equal(Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2("secret", salt, 10000, HashAlgorithmName.SHA256, 32)),
                SHADataEncryption.GetHash256("secret", "salt"));
            Assert.Equal("1B2M2Y8AsgTpgAmY7PhCfg==", SHADataEncryption.GetCheckSum(""));
            Assert.Equal(Convert.ToBase64String(HMACSHA512.HashData(Encoding.UTF8.GetBytes("key"), Encoding.UTF8.GetBytes("{\"a\":1}"))),
                SHADataEncryption.GenerateSimpleSecurityHash512("key", "{\"a\":1}"));
        }

        [Fact]
        public void StateListHoldsEachStateOnce()
        {
            var states = new StateAndAbbreviationTool().StatesAndAbbreviations;

            // Index 0 is a placeholder, which is why the spot check of AL, AK and AZ skips one
            // entry.
            Assert.Equal("(None Selected)", states[0].State);
            Assert.Equal(57, states.Count);
            // Equal distinct and total counts mean no abbreviation appears twice, the
            // placeholder's included.
            Assert.Equal(states.Count, states.Select(s => s.Abbreviation).Distinct().Count());
            Assert.Equal(new[] { "AL", "AK", "AZ" }, states.Skip(1).Take(3).Select(s => s.Abbreviation));
        }
    }
}

/*
 * Checks the client's messaging against a local game server started for each test. It covers login
 * and the friend list, decoding of the leader board, null callbacks once the server is gone, the
 * JSON built from request fields, and the AES text encryption. Seen posts a form-encoded
 * convertMoney call straight to the server, so the server records another user before the game
 * talks to it. Answers arrive on background work, which is why Play.Answered pumps frames with
 * real sleeps. Each server is disposed at the end of its using block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Example;
using Framework.Network;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NetworkTests
    {
        /// <summary>Another player's exchange, which makes the server know them.</summary>
        static void Seen(StandInServer server, string userId)
        {
            using (HttpClient http = new HttpClient())
            {
                // The form sends a method name and a JSON params string. With the default 20000
                // starting gold, exchanging 1500 leaves the 18500 that the leader board test
                // expects for this user.
                string form = "method=convertMoney&params={\"user_id_\":\"" + userId + "\",\"type\":\"gold\",\"quantity\":1500}";
                // .Result blocks until the post completes, so the server knows the user before the
                // test goes on. The response is disposed unread.
                http.PostAsync(server.Url, new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Dispose();
            }
        }

        [Fact]
        public void LoginShowsTheFriendsTheServerKnowsAndAnEmptyTokenIsRefused()
        {
            using (StandInServer server = Play.Server())
            {
                // friend-1 is registered before login so that the friends shown after login
                // include it.
                Seen(server, "friend-1");
                Play.Start(SGScenes.MainMenu, server: server.Url);
                Engine.PressGuiButton("Login");
                Play.Answered(() => Play.Active("ConnectOK"));
                Assert.Equal("Friends: friend-1", Play.Text("Friends"));

                // An empty token typed into the GUI makes the second login fail with the message
                // below.
                Engine.TypeGuiText(string.Empty);
                Engine.Frame();
                Engine.PressGuiButton("Login");
                Play.Answered(() => Play.Active("MessageBox"));
                Assert.Equal("Cannot connect with your Facebook account. Please try again", Play.Text("MessageBox/Text"));
            }
        }

        [Fact]
        public void LeaderBoardAnswerIsDecodedRichestFirst()
        {
            using (StandInServer server = Play.Server())
            {
                Play.Start(SGScenes.MainMenu, server: server.Url);
                Seen(server, "friend-1");
                object answer = null;
                // The callback receives the decoded response or null. answer stays null until
                // then, and Answered polls for that change.
                MessageManager.SendMessageAsync(new LeaderBoardRequest(), typeof(LeaderBoardResponse), r => answer = r);
                Play.Answered(() => answer != null);
                List<LeaderInfo> leaders = ((LeaderBoardResponse)answer).leaders;
                // Richest first: the local player, identified by device id, with 20000 gold comes
                // before friend-1 with 18500.
                Assert.Equal(new[] { SystemInfo.deviceUniqueIdentifier, "friend-1" }, leaders.Select(l => l.user_id));
                Assert.Equal(18500f, leaders[1].gold);
            }
        }

        [Fact]
        public void WithTheServerGoneEachMessageEndsInItsCallbackWithNull()
        {
            string url;
            // Disposing the server at once leaves a URL with nothing listening.
            using (StandInServer server = Play.Server()) url = server.Url;
            Play.Start(SGScenes.MainMenu, server: url);
            List<object> answers = new List<object>();
            // Null answers are stored as the string "null" so the list compares directly. A
            // callback that never fires shows up as a short count.
            MessageManager.SendMessageAsync(new LeaderBoardRequest(), typeof(LeaderBoardResponse), r => answers.Add(r ?? "null"));
            MessageManager.SendMessageAsync(new LeaderBoardRequest(), typeof(LeaderBoardResponse), r => answers.Add(r ?? "null"));
            Play.Answered(() => answers.Count == 2);
            Assert.Equal(new object[] { "null", "null" }, answers);
        }

        [Fact]
        public void RequestsTurnTheirPublicFieldsIntoJson()
        {
            SendGiftRequest gift = new SendGiftRequest(new List<long> { 12345678901, 2 }, "r1", 1);
            // Public fields serialize in declaration order with the device id appended as userid.
            // Long ids stay whole numbers, and the double 1.5 keeps its fraction.
            Assert.Equal("{\"listfriendID\":[12345678901,2],\"requestID\":\"r1\",\"sns_type\":1,\"userid\":\"" + SystemInfo.deviceUniqueIdentifier + "\"}", gift.ConvertToJSON().ToString());
            Assert.Equal("{\"user_id\":\"u\",\"type\":\"gold\",\"quantity\":1.5,\"userid\":\"" + SystemInfo.deviceUniqueIdentifier + "\"}", new covertMoney("u", "gold", 1.5).ConvertToJSON().ToString());
        }

        [Fact]
        public void EncryptedTextDecryptsWithTheSameKeyAndIv()
        {
            // XAes takes a 16-byte key and IV as UTF-8 strings and returns Base64. The standard
            // Aes, with its default CBC mode and PKCS7 padding, decrypts it back to the plain
            // text.
            string secret = new XAes("0123456789abcdef", "fedcba9876543210").Encrypt("LoginRequest");
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes("0123456789abcdef");
                aes.IV = Encoding.UTF8.GetBytes("fedcba9876543210");
                byte[] data = System.Convert.FromBase64String(secret);
                Assert.Equal("LoginRequest", Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length)));
            }
        }
    }
}

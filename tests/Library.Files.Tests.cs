/*
 * Checks four areas against their expected results. Each property controller format must save and
 * load a Sample with encryption, and a binary file of another type must be refused. The byte
 * matrix converter must pick out single colour channels. The web configurator must serve, update
 * and escape object fields only behind its login. The configurator tests use two fixed local
 * ports. The page helper reaches the configurator's private page methods directly, so those tests
 * need no login.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using BradaRex.Encryption;
using BradaRex.FileSystem.PropertyController;
using BradaRex.Image;
using BradaRex.WebConfigurator;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each field is written under its own name in GetObjectData and read back under the same name
    /// in the constructor, so the two lists must stay in step.
    /// </summary>
    [Serializable]
    public class Sample : ISerializable
    {
        public string Text;
        public int Number;
        public bool Flag;

        public Sample() { }

        /// <summary>
        /// Deserialization constructor. The formatters call it through ISerializable instead of the
        /// parameterless one.
        /// </summary>
        public Sample(SerializationInfo info, StreamingContext context)
        {
            Text = info.GetString("Text");
            Number = info.GetInt32("Number");
            Flag = info.GetBoolean("Flag");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Text", Text);
            info.AddValue("Number", Number);
            info.AddValue("Flag", Flag);
        }
    }

    public class PropertyFileTests
    {
        [Fact]
        public void EachFormatLoadsBackWhatWasSavedWithTheEncryptorsOwnKey()
        {
            // All four formats run through the same save, overwrite, failed save and load sequence
            // on a fresh temporary file.
            var controllers = new IPropertyController<Sample>[]
            {
                new XMLPropertyController<Sample>(), new SoapPropertyController<Sample>(),
                new BinaryPropertyController<Sample>(), new JSONPropertyController<Sample>()
            };
            foreach (var controller in controllers)
            {
                // GetTempFileName has already created this file as an empty file, so the first
                // save meets an existing file.
                string file = Path.GetTempFileName();
                Sample saved = new Sample { Text = "settings & more", Number = 42, Flag = true };
                // A plain save is expected to return false on the existing file, and the save with
                // true as the third argument is expected to succeed.
                Assert.False(controller.SaveProperty(saved, file));
                Assert.True(controller.SaveProperty(saved, file, true, new AESEncryptor()));
                // A save whose encryption fails leaves the file as it was.
                Assert.Throws<EncryptionException>(() => controller.SaveProperty(saved, file, true, new AESEncryptor(), new byte[5]));
                // "settings" is part of the saved Text, so finding it in the file would mean the
                // value was written unencrypted.
                Assert.DoesNotContain("settings", File.ReadAllText(file));
                // A new AESEncryptor with no key passed must read what another instance wrote, so
                // both must work from the same default key.
                Sample loaded = controller.LoadProperty(file, new AESEncryptor());
                Assert.Equal(saved.Text, loaded.Text);
                Assert.Equal(saved.Number, loaded.Number);
                Assert.Equal(saved.Flag, loaded.Flag);
                // Loading with an explicit 16-byte key in place of the default one is expected to
                // throw EncryptionException.
                Assert.Throws<EncryptionException>(() => controller.LoadProperty(file, new AESEncryptor(), new byte[16]));
            }
        }

        [Fact]
        public void TheBinaryFormatRefusesAFileOfAnotherType()
        {
            string file = Path.GetTempFileName();
            // The file holds a binary-serialized Exception, written with the overwrite argument
            // set to true.
            Assert.True(new BinaryPropertyController<Exception>().SaveProperty(new Exception("not a sample"), file, true));
            // The Sample controller must reject the Exception file with SerializationException.
            Assert.Throws<SerializationException>(() => new BinaryPropertyController<Sample>().LoadProperty(file));
        }
    }

    public class ImageMatrixTests
    {
        [Fact]
        public void SingleChannelsReadTheirOwnColour()
        {
            // 5 by 3 pixels gives 15 bytes per channel, one for each pixel.
            using (Bitmap red = new Bitmap(5, 3))
            {
                using (Graphics g = Graphics.FromImage(red))
                    g.Clear(Color.Red);
                ByteMatrixConverter converter = new ByteMatrixConverter();
                // Pure red gives 255 in every byte of the red channel and 0 in every byte of the
                // blue channel. The green channel is checked only for its length.
                Assert.All(converter.Convert(red, mode: GrayscaleMode.RedOnly), b => Assert.Equal(255, b));
                Assert.All(converter.Convert(red, mode: GrayscaleMode.BlueOnly), b => Assert.Equal(0, b));
                Assert.Equal(15, converter.Convert(red, mode: GrayscaleMode.GreenOnly).Length);
            }
        }
    }

    public class WebConfiguratorTests
    {
        public class Inner
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// Missing is never assigned, so it stays null and gives the not-found paths a null step to
        /// go through.
        /// </summary>
        public class Settings
        {
            public int Level = 3;
            public Inner Child = new Inner { Name = "child" };
            public Inner Missing { get; set; }
        }

        /// <summary>
        /// The configurator listens on PORT and the page helper's own listener uses PAGE_PORT, so
        /// the two never compete for one prefix.
        /// </summary>
        private const int PORT = 59431;
        private const int PAGE_PORT = 59432;

        /// <summary>
        /// Renders one of the configurator's pages into a response of a listener of the test's
        /// own, past the configurator's login, and returns what a client reads.
        /// </summary>
        private static string page(WebConfigurator cfg, string method, params object[] args)
        {
            // The client request runs on the thread pool while this thread waits in GetContext.
            // The configurator's private method is called by name with the listener's response
            // added as its last argument. client.Result then waits for the reply, given as the
            // numeric status, a space and the body.
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + PAGE_PORT + "/");
                listener.Start();
                Task<string> client = Task.Run(() =>
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + PAGE_PORT + "/");
                    // With redirects turned off, a redirect is reported as its own status instead
                    // of being followed.
                    request.AllowAutoRedirect = false;
                    request.Timeout = 5000;
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        return (int)response.StatusCode + " " + reader.ReadToEnd();
                });
                HttpListenerContext context = listener.GetContext();
                Reach.Call(cfg, method, args.Concat(new object[] { context.Response }).ToArray());
                return client.Result;
            }
        }

        /// <summary>
        /// GetResponse throws WebException for error statuses, so the status is read from the
        /// exception's response.
        /// </summary>
        private static HttpStatusCode status(string url, string authorization = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = 5000;
            if (authorization != null)
                request.Headers[HttpRequestHeader.Authorization] = authorization;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    return response.StatusCode;
            }
            catch (WebException e)
            {
                return ((HttpWebResponse)e.Response).StatusCode;
            }
        }

        [Fact]
        public void FieldsNullsAndTheUpdateEventAreServedBehindTheLogin()
        {
            // Each object added under a key becomes the root of a dotted path, such as
            // "Settings.Child".
            WebConfigurator cfg = new WebConfigurator("Test", PORT);
            Settings settings = new Settings();
            cfg.Objects.Add("Settings", settings);
            cfg.Objects.Add("List", new List<string> { "one", null, "three" });
            var updates = new List<string>();
            var updated = new ManualResetEventSlim();
            // The handler can run on the server's thread, so the list is locked and the event is
            // set for the test to wait on.
            cfg.ConfigUpdated += (path, type, value) => { lock (updates) updates.Add(path + "=" + value); updated.Set(); };
            Assert.True(cfg.Start());
            try
            {
                // A request with no Authorization header must get 401 Unauthorized.
                Assert.Equal(HttpStatusCode.Unauthorized, status("http://127.0.0.1:" + PORT + "/Settings"));
                // A malformed login gets the same login page.
                foreach (string authorization in new[] { "Bearer x", "Basic bm9jb2xvbg==" })
                    Assert.Equal(HttpStatusCode.Unauthorized, status("http://127.0.0.1:" + PORT + "/", authorization));

                // Level=7 is written into the Settings object itself and raises ConfigUpdated for
                // the path "Settings.Level".
                page(cfg, "updateProperty", "Settings", new NameValueCollection { { "Level", "7" } });
                Assert.Equal(7, settings.Level);
                // Wait returns false after 5 seconds if the event never fires.
                Assert.True(updated.Wait(5000));
                Assert.Equal(new[] { "Settings.Level=7" }, updates);

                // The link that sets a field escapes the new value.
                Assert.Contains("?Level=' + escape(v);", page(cfg, "displayObject", "Settings"));
                Assert.Contains("child", page(cfg, "displayObject", "Settings.Child"));
                // The null middle item of the list is rendered as a NULL type cell and a null
                // value cell.
                Assert.Contains("<td>NULL</td><td>null</td>", page(cfg, "displayObject", "List"));
                // A path that passes through the null Missing property must give a not-found page
                // rather than an exception. The same holds when updating through it on the next
                // line.
                Assert.Contains("is not found", page(cfg, "displayObject", "Settings.Missing.Name"));
                Assert.Contains("is not found", page(cfg, "updateProperty", "Settings.Missing", new NameValueCollection { { "Name", "x" } }));

                // A value with quotes and markup is shown as text, and handed to the prompt as a
                // script string.
                page(cfg, "updateProperty", "Settings.Child", new NameValueCollection { { "Name", "Tom's \"best\" <i>" } });
                string child = page(cfg, "displayObject", "Settings.Child");
                // The link text shows the name HTML-encoded, so the apostrophe, the quotes and the
                // angle brackets appear as text.
                Assert.Contains("'Tom&#39;s &quot;best&quot; &lt;i&gt;'</a>", child);
                Assert.Contains("to ?', 'Tom\\u0027s \\&quot;best\\&quot; \\u003ci\\u003e')", child);
                Assert.DoesNotContain("<i>", child);

                // The earlier page calls bypass the login, so a normal request must still be
                // refused.
                Assert.Equal(HttpStatusCode.Unauthorized, status("http://127.0.0.1:" + PORT + "/List"));
            }
            finally
            {
                // Stop runs in finally so the port is released even when an assertion fails.
                cfg.Stop();
            }
        }
    }
}

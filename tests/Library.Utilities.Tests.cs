/*
 * Checks wildcard matching in both of its compile modes and the parsing and running of an
 * XML-defined state machine. It also checks that the parser closes its files, and that AES and DES
 * round-trip data and refuse a wrong key.
 */
using System;
using System.IO;
using System.Text;
using BradaRex.Encryption;
using BradaRex.FiniteStateMachine;
using BradaRex.FiniteStateMachine.Parser;
using BradaRex.Text;
using Xunit;

namespace Tests
{
    public class PatternTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WildcardsMatchTheWholeInputIgnoringCase(bool jit)
        {
            // The third argument chooses the jit variant, and both variants must give the same
            // results.
            Pattern p = new Pattern("*.txt", false, jit);
            Assert.True(p.IsMatch("File.txt", 0));
            Assert.True(p.IsMatch("FFile.txt", 0));
            Assert.True(p.IsMatch("FILE.TXT", 0));
            // "*" may cover any prefix, but the match must end with the input, so the extra "t"
            // fails.
            Assert.False(p.IsMatch("File.txtt", 0));

            Pattern q = new Pattern("a?c", false, jit);
            // Matching starts at index 2, where "abc" fits. "?" stands for exactly one character,
            // so "ac" and "abbc" fail.
            Assert.True(q.IsMatch("xxabc", 2));
            Assert.False(q.IsMatch("ac", 0));
            Assert.False(q.IsMatch("abbc", 0));
        }
    }

    public class StateMachineTests
    {
        /// <summary>
        /// The chart is Idle --1--&gt; Busy, Busy --2--&gt; Done, Busy --3--&gt; Idle, with Done as
        /// the final state. The caller's declaration is put in front of it.
        /// </summary>
        internal static string WriteChart(string declaration)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, declaration +
                "<FiniteStateMachine type=\"System.Int32\" start=\"Idle\">" +
                "<State name=\"Idle\"><Transition token=\"1\" target=\"Busy\" remark=\"go\" /></State>" +
                "<State name=\"Busy\"><Transition token=\"2\" target=\"Done\" /><Transition token=\"3\" target=\"Idle\" /></State>" +
                "<FinalState name=\"Done\" remark=\"finished\" />" +
                "</FiniteStateMachine>");
            return file;
        }

        [Fact]
        public void ParsedChartRunsIntoItsFinalState()
        {
            string chart = WriteChart("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            FiniteStateMachine<int> fsm = new XMLParser<int>().Parse(chart);
            Assert.Equal(3, fsm.StateCount);
            // Idle has no transition for 2, so the call returns false and the machine stays in
            // Idle. The rejected token is left out of Path.
            Assert.False(fsm.Proceed(2));
            Assert.True(fsm.Proceed(1));
            Assert.True(fsm.Proceed(3));
            Assert.True(fsm.Proceed(1));
            Assert.False(fsm.IsFinalState);
            Assert.True(fsm.Proceed(2));
            Assert.True(fsm.IsFinalState);
            // The final state's ToString gives its remark.
            Assert.Equal("finished", fsm.CurrentState.ToString());
            Assert.True(fsm.CurrentState.Valid);
            Assert.Equal(new[] { 1, 3, 1, 2 }, fsm.Path);

            // The parser lets go of a file it has read, and of one it refused.
            string refused = Path.GetTempFileName();
            File.WriteAllText(refused, "<Unknown />");
            // A document whose root is not FiniteStateMachine is rejected with XmlException.
            Assert.Throws<System.Xml.XmlException>(() => new XMLParser<int>().Parse(refused));
            // Opening with FileShare.None throws if the parser still holds a handle on either
            // file.
            foreach (string file in new[] { chart, refused })
                File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        }
    }

    public class EncryptionTests
    {
        [Theory]
        [InlineData(typeof(AESEncryptor), 16)]
        [InlineData(typeof(DESEncryptor), 8)]
        public void RoundTripWithKeyAndWrongKeyFails(Type type, int keyLength)
        {
            IEncryptor encryptor = (IEncryptor)Activator.CreateInstance(type);
            // The key lengths are 16 bytes for AES and 8 for DES.
            byte[] key = Encoding.ASCII.GetBytes(new string('k', keyLength));
            byte[] wrong = Encoding.ASCII.GetBytes(new string('w', keyLength));
            byte[] data = Encoding.UTF8.GetBytes("a secret worth keeping");

            byte[] sealedData = encryptor.Encrypt(data, key);
            Assert.NotEqual(data, sealedData);
            Assert.Equal(data, encryptor.GetDecryptor().Decrypt(sealedData, key));
            // Decrypting with the wrong key must throw EncryptionException rather than return
            // wrong bytes.
            Assert.Throws<EncryptionException>(() => encryptor.GetDecryptor().Decrypt(sealedData, wrong));
        }
    }
}

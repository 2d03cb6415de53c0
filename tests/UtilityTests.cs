/*
 * Exercises the shared helpers directly against a fresh temp folder, a small two-channel clip and
 * the dialog structure's marshalled layout. Each test builds its own input, so the tests run in
 * any order and share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using Common.Model;
using GARRODEX.YuYin;
using Norsator.Msg;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The utilities, called directly, and the file dialog's native layout.
    /// </summary>
    public class UtilityTests
    {
        [Fact]
        public void UtilitiesMakeFoldersFindTheAddressReadJsonListPropertiesAndRoundTrip()
        {
            // A random folder name keeps separate runs from colliding.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            FileOperate.PathCengJi(root + "/a/b/c");
            Assert.True(Directory.Exists(root + "/a/b/c"));

            string ip = GetIPClass.GetIP(GetIPClass.ADDRESSFAM.IPv4);
            // A machine without an IPv4 address yields an empty string, which the test accepts as
            // well.
            Assert.True(ip == string.Empty || IPAddress.Parse(ip).AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);

            File.WriteAllText(root + "/users.json", "[{\"userId\":7,\"userName\":\"a\"},{\"userId\":8,\"userName\":\"b\"}]");
            List<Test1> users = JsonToObject.JsonToObject_ByJsonFile<Test1>(root + "/users.json");
            Assert.Equal(new[] { 7, 8 }, users.ConvertAll(u => u.userId));

            Dictionary<string, string> map = PropertieUtility.GetProperties(new Test { Id = 3, Test1 = "x", IsRight = true });
            Assert.Equal("3", map["Id"]);
            Assert.Equal("True", map["IsRight"]);
            // An object with no public properties gives null, not an empty map.
            Assert.Null(PropertieUtility.GetProperties(new object()));

            Assert.Equal("5L2g5aW9IGFiYw==", Loginxhj.Base64Encode("你好 abc"));
            // Decoding the encoded text must return the original, including its multibyte
            // characters.
            Assert.Equal("你好 abc", Loginxhj.Base64Decode("5L2g5aW9IGFiYw=="));
        }

        [Fact]
        public void WavHoldsAHeaderAndTheClipsSamples()
        {
            // Two samples per channel in two channels gives four interleaved floats at 8000 Hz.
            AudioClip clip = AudioClip.Create("take", 2, 2, 8000, false);
            clip.SetData(new[] { 0f, 0.5f, -0.5f, 1f }, 0);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "x", "take.wav");
            WavUtility.SaveForWav(clip, path);
            using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
            {
                Assert.Equal("RIFF", new string(r.ReadChars(4)));
                // The RIFF size is the 36 header bytes after this field plus 8 data bytes, which
                // are four 16-bit samples.
                Assert.Equal(36 + 8, r.ReadInt32());
                Assert.Equal("WAVEfmt ", new string(r.ReadChars(8)));
                Assert.Equal(16, r.ReadInt32());
                Assert.Equal(1, r.ReadInt16());
                Assert.Equal(2, r.ReadInt16());
                Assert.Equal(8000, r.ReadInt32());
                // The byte rate is 8000 × 2 channels × 2 bytes, and the block align below is 2 ×
                // 2.
                Assert.Equal(32000, r.ReadInt32());
                Assert.Equal(4, r.ReadInt16());
                Assert.Equal(16, r.ReadInt16());
                Assert.Equal("data", new string(r.ReadChars(4)));
                Assert.Equal(8, r.ReadInt32());
                // Floats are scaled by 32767 and truncated toward zero, so 0.5 gives 16383.5,
                // which is stored as 16383.
                Assert.Equal(new short[] { 0, 16383, -16383, 32767 }, new[] { r.ReadInt16(), r.ReadInt16(), r.ReadInt16(), r.ReadInt16() });
            }
        }

        [Fact]
        public void OpenFileNameMarshalsToTheNativeSize()
        {
            OpenFileName ofn = new OpenFileName();
            // The size and the offset of file depend on pointer width, so each is checked against
            // the value for the current platform.
            Assert.Equal(IntPtr.Size == 8 ? 152 : 88, Marshal.SizeOf(ofn));
            Assert.Equal(IntPtr.Size == 8 ? 48 : 28, (int)Marshal.OffsetOf(typeof(OpenFileName), "file"));
        }
    }
}

/*
 * Checks helpers that run without a device against fixed inputs: CSUtilTools' JSON, colour,
 * version, MD5, array, time and count conversions, four moving-average filters fed short series,
 * and ChordNameUtils' spoken chord names. Frames.Boot runs in the constructor before every test.
 * Only the size checks write files, under Application.temporaryCachePath.
 */
using System;
using System.IO;
using AITTS;
using CSimpleJSON;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The device-free helpers: CSUtilTools (001), the moving-average filters and ChordNameUtils (003).
    /// </summary>
    public class HelperTests
    {
        public HelperTests()
        {
            Frames.Boot();
        }

        [Fact]
        public void CSUtilTools_JsonColoursVersionsMd5ArraysTimesCountsAndSizes()
        {
            var json = JSON.Parse("{\"a\":\"x\",\"b\":2,\"arr\":[\"1\",2,\"3\"]}");
            // A number in the object comes back as its text, 2 as "2".
            Assert.Equal("2", CSUtilTools.jsonObjectToDict(json.AsObject)["b"]);
            Assert.Equal(new[] { "1", "2", "3" }, CSUtilTools.jsonArrToStringArr(json["arr"].AsArray));
            // A mix of quoted and bare numbers turns into ints.
            Assert.Equal(new[] { 1, 2, 3 }, CSUtilTools.jsonArrToIntArr(json["arr"].AsArray));

            // Hex pairs are byte values, so 80 is 128 in Color32 before the conversion to Color.
            Assert.Equal((Color)new Color32(255, 128, 0, 255), CSUtilTools.hexToColor("#FF8000"));
            // The 0x prefix is accepted, and an alpha pair survives the round trip as eight
            // digits.
            Assert.Equal("FF800040", CSUtilTools.ColorToHex(CSUtilTools.hexToColor("0xFF800040")));
            // Text that is not hex gives opaque red, while an empty string gives transparent
            // white.
            Assert.Equal(new Color(1f, 0f, 0f, 1f), CSUtilTools.hexToColor("zz"));
            Assert.Equal(new Color(1f, 1f, 1f, 0f), CSUtilTools.hexToColor(""));

            // Parts compare as numbers, so 10 beats 9; "1.0" is lower than "1.0.0" although the
            // extra part is zero.
            Assert.Equal(1, CSUtilTools.compareVersion("1.10", "1.9"));
            Assert.Equal(0, CSUtilTools.compareVersion("2.0.1", "2.0.1"));
            Assert.Equal(-1, CSUtilTools.compareVersion("1.0", "1.0.0"));

            // The digest is lowercase hex, and the file holding the same bytes gets the same
            // digest below.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CSUtilTools.md5String("abc"));
            var dir = Path.Combine(Application.temporaryCachePath, "size");
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "abc");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "12345");
            File.WriteAllText(Path.Combine(dir, "sub", "c.txt"), "not counted");
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CSUtilTools.md5file(Path.Combine(dir, "a.txt")));
            // 3 + 5 bytes of the top-level files; the file in sub is not counted.
            Assert.Equal(8, CSUtilTools.getDirectorySize(dir));
            // A missing file gives -1, not an exception.
            Assert.Equal(-1, CSUtilTools.getFileSize(Path.Combine(dir, "none")));

            // Each int keeps its low byte: 256 → 0, -1 → 255, 300 → 44.
            Assert.Equal(new byte[] { 0, 255, 44 }, CSUtilTools.intArrToByteArr(new[] { 256, -1, 300 }));
            // 200 read as a signed byte is 200 - 256 = -56.
            Assert.Equal(new sbyte[] { -56 }, CSUtilTools.intArrToSByteArr(new[] { 200 }));
            Assert.Equal(new[] { 255 }, CSUtilTools.byteArrToIntArr(new byte[] { 255 }));
            Assert.Equal(new[] { 1.5f, -2f }, CSUtilTools.byteArr2FloatArr(CSUtilTools.floatArr2ByteArr(new[] { 1.5f, -2f })));
            Assert.Equal(new[] { 7, -9 }, CSUtilTools.byteArr2IntArr(CSUtilTools.intArr2ByteArr(new[] { 7, -9 })));
            // An empty short array still gives one zero byte.
            Assert.Equal(new byte[1], CSUtilTools.shortArr2ByteArr(new short[0]));
            // Indexes 2 to 4 inclusive: 3, 4, 5.
            Assert.Equal(new short[] { 3, 4, 5 }, CSUtilTools.SplitArray(new short[] { 1, 2, 3, 4, 5, 6 }, 2, 4));
            Assert.True(CSUtilTools.checkDen(8));
            Assert.False(CSUtilTools.checkDen(6));

            // 90.7 s is cut to 90 s, padded as "01:30".
            Assert.Equal("01:30", CSUtilTools.GetTime("90.7", 6));
            // 125.7 s gives 2:05, with the minutes not padded.
            Assert.Equal("2:05", CSUtilTools.GetMinuteWithSecond(125.7f));
            // Below 1000 the count is plain, from 1000 it takes k with one decimal, and from 10000
            // it takes w, dropping a ".0".
            Assert.Equal("999", CSUtilTools.convertPlayCount(999));
            Assert.Equal("1.0k", CSUtilTools.convertPlayCount(1000));
            Assert.Equal("1w", CSUtilTools.convertPlayCount(10000));
            Assert.Equal("1.2w", CSUtilTools.convertPlayCount(12000));
            // The extension test ignores case and returns 2 for .MP3.
            Assert.Equal(2, CSUtilTools.isMediaLink("http://x/a.MP3"));
            Assert.True(CSUtilTools.isHttpLink("HTTPS://x"));
        }

        [Fact]
        public void MovingAverageFilters_SmoothASeriesAsTheirCodeSays()
        {
            // The moving filter is fed 11 equal samples, so a steady input comes out unchanged
            // before the jump below.
            var moving = new MovingAverageFilter(10);
            for (int i = 0; i < 11; i++)
            {
                Assert.Equal(10f, moving.Filter(10, 5), 3);
            }
            // a jump of 10 is pulled half way back, then the newest weight (0.4) carries it
            Assert.Equal(12f, moving.Filter(20, 5), 3);
            // with count <= 3 the pull is 0.1
            Assert.Equal(12.37f, moving.Filter(20, 2), 3);

            var weighted = new WeightedMovingAverageFilter(3);
            // The first sample comes back as it is, and the second is averaged with it: (3 + 6) /
            // 2 = 4.5.
            Assert.Equal(3f, weighted.Filter(3));
            Assert.Equal(4.5f, weighted.Filter(6));
            // weights 2/3, 1/3, 0 from the newest
            Assert.Equal(8f, weighted.Filter(9), 4);
            // a sample past the window keeps the same weights
            Assert.Equal(11f, weighted.Filter(12), 4);

            var adaptive = new AdaptiveMovingAverageFilter(3, 2);
            adaptive.Filter(3);
            adaptive.Filter(6);
            // After 3 and 6, the third sample gives their mean, 6.
            Assert.Equal(6f, adaptive.Filter(9), 4);

            var differential = new DifferentialMovingAverageFilter(2, 10);
            // These three samples come out unchanged.
            Assert.Equal(50f, differential.Filter(50));
            Assert.Equal(51f, differential.Filter(51));
            Assert.Equal(60f, differential.Filter(60));
        }

        [Fact]
        public void ChordNameUtils_NamesChordsAsItsTablesSay()
        {
            // The part after the slash is named as the inversion.
            Assert.Equal("A 小七转位到E 和弦", ChordNameUtils.calChordSpeakName("Am7/E"));
            Assert.Equal("C 属七升九音和弦", ChordNameUtils.calChordSpeakName("C7#9"));
            Assert.Equal("F 升属七和弦", ChordNameUtils.calChordSpeakName("F#7"));
            Assert.Equal("B 降属七和弦", ChordNameUtils.calChordSpeakName("Bb7"));
            // A leading b also gives the flat name.
            Assert.Equal("E 降和弦", ChordNameUtils.calChordSpeakName("bE"));
            // An empty name gives only the word for chord.
            Assert.Equal("和弦", ChordNameUtils.calChordSpeakName(""));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 圖片包讀取: reads the image packs (zip files of PNG images, each entry named by its image id,
/// e.g. "exp_back1.png" or "public_b1_2.png") and hands out images by id.
/// <para>It sits in the global namespace because screens import it with
/// <c>using static ResBoxLoader;</c> outside their namespace.</para>
/// <para>A pack is looked for in TalmeRio.ResBox.PackRoot (set by ResBox.Init, "res" beside the
/// working directory), then in the working directory, then beside the program. A pack that is
/// missing or unreadable, and an id that a pack lacks, give a blank (transparent) image instead:
/// loading never throws.</para>
/// </summary>
public static class ResBoxLoader
{
    /// <summary>
    /// Loaded packs by file name (case-insensitive). A missing pack is cached as an empty table.
    /// Images are shared by everyone who asks; nobody disposes them.
    /// </summary>
    private static readonly Dictionary<string, Dictionary<string, Image>> packs =
        new Dictionary<string, Dictionary<string, Image>>(StringComparer.OrdinalIgnoreCase);

    private static readonly object lockObj = new object();

    /// <summary>
    /// Images of the given ids from one pack, in the order of lisName. An id that is null, or
    /// not in the pack, or a pack that is absent, gives a new blank 1x1 image in that slot.
    /// </summary>
    public static Image[] LoadImgs(string[] lisName, string theFilePath)
    {
        if (lisName == null)
        {
            return new Image[0];
        }
        Image[] res = new Image[lisName.Length];
        for (int i = 0; i < lisName.Length; i++)
        {
            Image img = lisName[i] == null ? null : GetImage(theFilePath, lisName[i]);
            res[i] = img ?? MakeBlank(1, 1);
        }
        return res;
    }

    /// <summary>
    /// The image with this id (file name without extension, case-insensitive) in the pack, or
    /// null when the pack or the image is absent.
    /// </summary>
    public static Image GetImage(string pack, string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }
        Dictionary<string, Image> p = GetPack(pack);
        Image img;
        return p.TryGetValue(id, out img) ? img : null;
    }

    /// <summary>
    /// All images of a pack by id; empty when the pack is absent or unreadable.
    /// </summary>
    public static Dictionary<string, Image> GetPack(string pack)
    {
        string key = pack ?? "";
        lock (lockObj)
        {
            Dictionary<string, Image> p;
            if (packs.TryGetValue(key, out p))
            {
                return p;
            }
            p = ReadPack(FindPack(key));
            packs[key] = p;
            return p;
        }
    }

    /// <summary>
    /// Forgets the loaded packs, so the next request reads the files again.
    /// </summary>
    public static void ClearCache()
    {
        lock (lockObj)
        {
            packs.Clear();
        }
    }

    /// <summary>
    /// Tag of the blank images made here, so that controls can tell a placeholder from art.
    /// </summary>
    private static readonly object blankMark = new object();

    /// <summary>
    /// A new transparent bitmap of the given size (at least 1x1), marked as blank.
    /// </summary>
    public static Image MakeBlank(int width, int height)
    {
        Bitmap bmp = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
        using (Graphics g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.Transparent);
        }
        bmp.Tag = blankMark;
        return bmp;
    }

    /// <summary>
    /// True for null and for the blank placeholders made by MakeBlank.
    /// </summary>
    public static bool IsBlank(Image img)
    {
        return img == null || ReferenceEquals(img.Tag, blankMark);
    }

    /// <summary>
    /// Full path of the pack file, or null when it is found nowhere.
    /// </summary>
    private static string FindPack(string pack)
    {
        if (string.IsNullOrEmpty(pack))
        {
            return null;
        }
        try
        {
            // Screens give Windows-style relative names; both separators are accepted.
            string rel = pack.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            if (Path.IsPathRooted(rel))
            {
                return File.Exists(rel) ? rel : null;
            }
            List<string> roots = new List<string>();
            if (!string.IsNullOrEmpty(TalmeRio.ResBox.PackRoot))
            {
                roots.Add(TalmeRio.ResBox.PackRoot);
            }
            roots.Add(Directory.GetCurrentDirectory());
            roots.Add(AppDomain.CurrentDomain.BaseDirectory);
            foreach (string root in roots)
            {
                string full = Path.Combine(root, rel);
                if (File.Exists(full))
                {
                    return full;
                }
            }
        }
        catch (Exception)
        {
            // A bad path counts as a missing pack.
        }
        return null;
    }

    /// <summary>
    /// Reads every image entry of the zip. Entries that are not images are skipped; a file that
    /// is not a readable zip gives an empty table.
    /// </summary>
    private static Dictionary<string, Image> ReadPack(string path)
    {
        Dictionary<string, Image> res = new Dictionary<string, Image>(StringComparer.OrdinalIgnoreCase);
        if (path == null)
        {
            return res;
        }
        try
        {
            using (ZipFile zf = new ZipFile(path))
            {
                foreach (ZipEntry entry in zf)
                {
                    if (!entry.IsFile)
                    {
                        continue;
                    }
                    // Folders inside the zip are ignored: the id is the bare file name.
                    string entryName = entry.Name.Replace('\\', '/');
                    string id = Path.GetFileNameWithoutExtension(entryName.Substring(entryName.LastIndexOf('/') + 1));
                    if (string.IsNullOrEmpty(id) || res.ContainsKey(id))
                    {
                        continue;
                    }
                    try
                    {
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = zf.GetInputStream(entry))
                        {
                            s.CopyTo(ms);
                        }
                        ms.Position = 0;
                        // The stream stays open for the life of the image, as GDI+ requires.
                        res[id] = Image.FromStream(ms);
                    }
                    catch (Exception)
                    {
                        // Not an image, or a damaged entry: left out.
                    }
                }
            }
        }
        catch (Exception)
        {
            // Not a zip, or unreadable: the pack counts as empty.
        }
        return res;
    }
}

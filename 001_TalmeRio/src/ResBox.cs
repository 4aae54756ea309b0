using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace TalmeRio
{
    /// <summary>
    /// 圖片資源箱: gives the self-drawn controls (ImgBn, Img) their images from an image pack.
    /// <para>A screen always runs one batch: Clear, ImgBnAdd (and ImgAdd) for each control, then
    /// ImgBnRun with the pack file name, then ImgBnInit. The batch is shared state, so a batch
    /// must not be interleaved with another one.</para>
    /// <para>For a control with id "x", ImgBnRun looks in the pack for the images "x", "x_1"
    /// (normal / off), "x_2" (mouse over) and "x_3" (pressed / opted / on) and passes each one
    /// found to the control's IResImage.SetImgBn. ImgBnInit then calls IResImage.Init, which
    /// fills whatever is still missing with a blank image of the control's size.</para>
    /// </summary>
    public static class ResBox
    {
        /// <summary>
        /// Folder of the image packs: "res" under the working directory (set by Init). Packs are
        /// also looked for in the working directory itself and beside the program.
        /// </summary>
        public static string PackRoot;

        /// <summary>
        /// Image suffixes looked up for each control id, in this order.
        /// </summary>
        private static readonly string[] suffixes = { "", "_1", "_2", "_3" };

        /// <summary>
        /// The current batch: the id of each control with the control itself.
        /// </summary>
        private static readonly List<KeyValuePair<string, IResImage>> batch = new List<KeyValuePair<string, IResImage>>();

        /// <summary>
        /// Called once at program start, before any window: sets the pack folder and empties the
        /// batch and the pack cache.
        /// </summary>
        public static void Init()
        {
            try
            {
                PackRoot = Path.Combine(Directory.GetCurrentDirectory(), "res");
            }
            catch (Exception)
            {
                PackRoot = null;
            }
            batch.Clear();
            ResBoxLoader.ClearCache();
        }

        /// <summary>
        /// Empties the batch. The controls already set up keep their images.
        /// </summary>
        public static void Clear()
        {
            batch.Clear();
        }

        /// <summary>
        /// Queues a button for the next ImgBnRun / ImgBnInit. The slot is taken by ref so the call
        /// reads the element in place; the button itself is kept (it may already sit in a
        /// Controls collection). A null slot is skipped.
        /// </summary>
        public static void ImgBnAdd(ref ImgBn bn)
        {
            if (bn == null)
            {
                return;
            }
            Add(bn.ImgName, bn);
        }

        /// <summary>
        /// Queues a plain image for the next ImgBnRun / ImgBnInit. A null slot is skipped.
        /// </summary>
        public static void ImgAdd(ref Img img)
        {
            if (img == null)
            {
                return;
            }
            Add(img.ImgName, img);
        }

        /// <summary>
        /// Gives each queued control the images of its id found in the pack (file name such as
        /// "5.zip"). Images the pack lacks are left to ImgBnInit, and a missing pack gives none.
        /// Running a second pack over the same batch replaces only the images that pack has.
        /// </summary>
        public static void ImgBnRun(string pack)
        {
            Dictionary<string, Image> p = ResBoxLoader.GetPack(pack);
            if (p.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<string, IResImage> item in batch)
            {
                ApplyPack(p, item.Key, item.Value);
            }
        }

        /// <summary>
        /// Finishes every queued control (IResImage.Init): missing images become blank images
        /// of the control's size and the control repaints. The batch is kept until the next Clear;
        /// calling this again is harmless, and with an empty batch it does nothing.
        /// </summary>
        public static void ImgBnInit()
        {
            // A copy, in case an Init adds to the batch.
            List<KeyValuePair<string, IResImage>> items = new List<KeyValuePair<string, IResImage>>(batch);
            foreach (KeyValuePair<string, IResImage> item in items)
            {
                try
                {
                    item.Value.Init();
                }
                catch (ObjectDisposedException)
                {
                    // A control disposed while still queued has nothing left to set up.
                }
            }
        }

        private static void Add(string id, IResImage target)
        {
            for (int i = 0; i < batch.Count; i++)
            {
                if (ReferenceEquals(batch[i].Value, target))
                {
                    return;
                }
            }
            batch.Add(new KeyValuePair<string, IResImage>(id ?? "", target));
        }

        private static void ApplyPack(Dictionary<string, Image> p, string id, IResImage target)
        {
            if (string.IsNullOrEmpty(id) || p.Count == 0)
            {
                return;
            }
            foreach (string suf in suffixes)
            {
                Image img;
                if (p.TryGetValue(id + suf, out img))
                {
                    target.SetImgBn(img, id + suf);
                }
            }
        }
    }
}

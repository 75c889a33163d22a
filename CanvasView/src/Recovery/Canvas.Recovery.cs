/*
 * Keeps unsaved canvas edits as per-user draft files and offers the leftovers for restore or
 * deletion on the next start. CanvasRecoverySession compares content hashes to decide when an edit
 * is worth writing. It queues each write onto one task chain so that writes run in call order.
 * CanvasRecoveryRepository stores each draft as XML that is compressed with GZip, encrypted with
 * DPAPI and stored as Base64 text, in a folder per application, user and draft; it keeps the
 * current and previous versions. CanvasRecoveryStartup finds Pending drafts once per user and
 * shows them in RecoveryDraftListWindow. It keeps the ids the user has not handled yet so they can
 * be shown again later.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using Common;
using GalaSoft.MvvmLight.Messaging;

namespace CanvasView.Recovery
{
    #region Models

    /// <summary>
    /// One image placed on the canvas, stored inside a draft; the XmlSerializer writes Data as
    /// Base64 text and rebuilds the object through the public parameterless constructor.
    /// </summary>
    [Serializable]
    public sealed class CanvasRecoveryImage
    {
        public byte[] Data { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double RotateAngle { get; set; }
        public bool Visible { get; set; }
        public int ZIndex { get; set; }

        /// <summary>
        /// Visible starts as true, so XML with no Visible element deserializes to a visible image.
        /// </summary>
        public CanvasRecoveryImage()
        {
            Visible = true;
        }
    }

    /// <summary>
    /// Read-only pass-through settings, read again on every access, so a change to Enabled takes
    /// effect on the next Save, FindPending or Capture call.
    /// </summary>
    public static class CanvasRecoveryOptions
    {
        public static bool Enabled
        {
            get { return Velnovik.BackupEnabled; }
        }

        public static int IntervalSeconds
        {
            get
            {
                return Velnovik.BackupIntervalSeconds;
            }
        }

        public static string AppName { get { return Velnovik.AppName; } }

        /// <summary>
        /// Base64 of the UTF-8 user id, used as a folder name; for example "ab?" becomes "YWI/",
        /// and SanitizePathPart then turns the slash into "YWI_".
        /// </summary>
        public static string CurrentUserId
        {
            get
            {
                var base64 = Encoding.UTF8.GetBytes(Velnovik.CurrentUserId);
                return Convert.ToBase64String(base64);
            }
        }
    }

    #endregion

    #region Repository

    public static class CanvasRecoveryRepository
    {
        /// <summary>
        /// Extra DPAPI entropy; Unprotect only succeeds with the same bytes Protect used, so
        /// changing this string makes every existing draft file unreadable.
        /// </summary>
        private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("ZalvaDor.Velnovik.ScreenFlow.CanvasRecovery.v1");
        /// <summary>
        /// Values written to Status; FindPending only returns drafts whose Status matches
        /// PendingState, ignoring case.
        /// </summary>
        public const string PendingState = "Pending";
        public const string CommittedState = "Committed";
        public const string DiscardedState = "Discarded";
        /// <summary>
        /// Each draft folder holds at most these two generations, plus a short-lived GUID-named
        /// .tmp file during a write.
        /// </summary>
        private const string CurrentFileName = "current.draft";
        private const string PreviousFileName = "previous.draft";

        /// <summary>
        /// Hashes only canvas data and panel settings joined by "|", with null taken as empty; the
        /// string it hashes has no third "|" part, so its result never matches the draft overload's
        /// for the same content.
        /// </summary>
        public static string ComputeContentHash(string canvasData, string panelSetting)
        {
            using (var sha256 = SHA256.Create())
            {
                var combinedBytes = Encoding.UTF8.GetBytes((canvasData ?? "") + "|" + (panelSetting ?? ""));
                var hashBytes = sha256.ComputeHash(combinedBytes);
                return Convert.ToBase64String(hashBytes);
            }
        }

        /// <summary>
        /// Hash used by the session to detect real changes: canvas data, panel settings and the
        /// images hash, joined by "|"; returns null for a null draft.
        /// </summary>
        public static string ComputeContentHash(CanvasRecoveryDraft draft)
        {
            if (draft == null)
                return null;

            using (var sha256 = SHA256.Create())
            {
                var canvasData = draft.CanvasData ?? "";
                var panelSetting = draft.PanelSetting ?? "";
                var imagesHash = ComputeImagesHash(draft.Images);
                
                var combinedBytes = Encoding.UTF8.GetBytes(canvasData + "|" + panelSetting + "|" + imagesHash);
                var hashBytes = sha256.ComputeHash(combinedBytes);
                return Convert.ToBase64String(hashBytes);
            }
        }

        /// <summary>
        /// Writes a draft atomically: the content goes to a temp file, then File.Replace swaps it
        /// in as current.draft and keeps the old current as previous.draft. An invalid draft, a
        /// null draft or disabled recovery leaves the disk unchanged.
        /// </summary>
        public static void Save(CanvasRecoveryDraft draft)
        {
            if (!CanvasRecoveryOptions.Enabled || draft == null || !draft.IsValid())
                return;

            var directory = GetDraftDirectory(draft.AppName, draft.UserId, draft.DraftId);
            Directory.CreateDirectory(directory);

            var current = Path.Combine(directory, CurrentFileName);
            var previous = Path.Combine(directory, PreviousFileName);
            // The temp file sits in the same folder as its target, so File.Replace and File.Move
            // work on one volume.
            var temporary = Path.Combine(directory, Guid.NewGuid().ToString("N") + ".tmp");

            // The checksum is set before serializing so it is stored in the file and TryRead can
            // verify it on load.
            draft.Checksum = ComputeDraftChecksum(draft);
            File.WriteAllBytes(temporary, Serialize(draft));
            // On the first save there is nothing to replace, so the temp file just becomes
            // current.draft.
            if (File.Exists(current))
                File.Replace(temporary, current, previous);
            else
                File.Move(temporary, current);
        }

        /// <summary>
        /// Scans every draft folder under the user's directory and returns valid Pending drafts,
        /// newest UpdatedAtUtc first. It returns an empty list when recovery is disabled, when appName
        /// or userId is blank, or when the folder is missing.
        /// </summary>
        public static List<CanvasRecoveryDraft> FindPending(string appName, string userId)
        {
            if (!CanvasRecoveryOptions.Enabled || string.IsNullOrWhiteSpace(appName) || string.IsNullOrWhiteSpace(userId))
                return new List<CanvasRecoveryDraft>();

            var root = Directory.Exists(GetUserDirectory(appName, userId)) ? GetUserDirectory(appName, userId) : null;
            var result = new List<CanvasRecoveryDraft>();
            if (root == null)
                return result;

            foreach (var directory in Directory.GetDirectories(root))
            {
                // current.draft is read before previous.draft, so when both are Pending with the
                // same DraftId the current one is kept.
                var drafts = new[] { TryRead(Path.Combine(directory, CurrentFileName)), TryRead(Path.Combine(directory, PreviousFileName)) };
                foreach (var candidate in drafts.Where(d => d != null && d.IsValid() && string.Equals(d.Status, PendingState, StringComparison.OrdinalIgnoreCase)))
                {
                    // A previous.draft is still returned when current.draft is unreadable or fails
                    // its checksum, which is what the second generation is for.
                    if (!result.Any(e => string.Equals(e.DraftId, candidate.DraftId, StringComparison.OrdinalIgnoreCase)))
                        result.Add(candidate);
                }
            }
            return result.OrderByDescending(d => d.UpdatedAtUtc).ToList();
        }

        public static void Commit(string appName, string userId, string draftId)
        {
            Complete(appName, userId, draftId, CommittedState);
        }

        public static void Discard(CanvasRecoveryDraft draft)
        {
            if (draft != null)
                Complete(draft.AppName, draft.UserId, draft.DraftId, DiscardedState);
        }

        /// <summary>
        /// Rewrites the draft with a final state so FindPending no longer returns it. The folder is
        /// kept because current.draft stays; it is removed only when no files remain.
        /// </summary>
        private static void Complete(string appName, string userId, string draftId, string state)
        {
            var directory = GetDraftDirectory(appName, userId, draftId);
            if (!Directory.Exists(directory))
                return;
            var current = Path.Combine(directory, CurrentFileName);
            var previous = Path.Combine(directory, PreviousFileName);
            var temporary = Path.Combine(directory, Guid.NewGuid().ToString("N") + ".tmp");

            // Takes the first readable copy whose DraftId matches, trying current before previous;
            // a folder with no such copy is only cleaned up if it is already empty.
            var draft = new[] { TryRead(current), TryRead(previous) }
                .FirstOrDefault(d => d != null && d.IsValid() && string.Equals(d.DraftId, draftId, StringComparison.OrdinalIgnoreCase));
            if (draft == null)
            {
                DeleteDirectoryIfEmpty(directory);
                return;
            }

            // UpdatedAtUtc is stored in UTC; the list window converts it to local time for display.
            draft.Status = state;
            draft.UpdatedAtUtc = DateTime.UtcNow;
            draft.Checksum = ComputeDraftChecksum(draft);
            File.WriteAllBytes(temporary, Serialize(draft));
            // No backup name is passed here, because the old copy is not wanted once the draft is
            // final.
            if (File.Exists(current))
                File.Replace(temporary, current, null);
            else
                File.Move(temporary, current);
            // A Pending previous.draft left here would otherwise bring the draft back in
            // FindPending.
            if (File.Exists(previous))
                File.Delete(previous);
            DeleteDirectoryIfEmpty(directory);
        }

        /// <summary>
        /// Returns null for a missing file, for any read, Base64, decrypt, decompress or XML
        /// failure, for an invalid draft, and for a draft whose stored checksum does not match a
        /// fresh one.
        /// </summary>
        private static CanvasRecoveryDraft TryRead(string file)
        {
            if (!File.Exists(file))
                return null;
            try
            {
                var draft = Deserialize(File.ReadAllBytes(file));
                return draft != null && draft.IsValid() && string.Equals(draft.Checksum, ComputeDraftChecksum(draft), StringComparison.Ordinal) ? draft : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Pipeline: XML, then GZip, then DPAPI for the current Windows user, then Base64 text
        /// written as UTF-8; Deserialize undoes the steps in reverse order.
        /// </summary>
        private static byte[] Serialize(CanvasRecoveryDraft draft)
        {
            using (var memory = new MemoryStream())
            using (var gzip = new GZipStream(memory, CompressionMode.Compress, true))
            using (var writer = new MemoryStream())
            {
                // Line breaks are written as character references: an XML reader turns a plain
                // "\r\n" into "\n", and the pattern text read back would fail its checksum.
                using (var xml = System.Xml.XmlWriter.Create(writer, new System.Xml.XmlWriterSettings { NewLineHandling = System.Xml.NewLineHandling.Entitize }))
                    new XmlSerializer(typeof(CanvasRecoveryDraft)).Serialize(xml, draft);
                var bytes = writer.ToArray();
                gzip.Write(bytes, 0, bytes.Length);
                // The GZip stream must be closed before memory.ToArray(), because the last
                // compressed block and the footer are only written on close; leaveOpen keeps
                // memory usable.
                gzip.Close();
                var protectedBytes = ProtectedData.Protect(memory.ToArray(), Entropy, DataProtectionScope.CurrentUser);
                using (var result = new MemoryStream())
                using (var stringWriter = new StreamWriter(result, Encoding.UTF8))
                {
                    stringWriter.Write(Convert.ToBase64String(protectedBytes));
                    stringWriter.Flush();
                    return result.ToArray();
                }
            }
        }

        private static CanvasRecoveryDraft Deserialize(byte[] bytes)
        {
            var raw = Convert.FromBase64String(Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'));
            // With CurrentUser scope, only the same Windows account can decrypt; for another
            // account this throws and TryRead returns null.
            var protectedBytes = ProtectedData.Unprotect(raw, Entropy, DataProtectionScope.CurrentUser);
            using (var source = new MemoryStream(protectedBytes))
            using (var gzip = new GZipStream(source, CompressionMode.Decompress, true))
            using (var target = new MemoryStream())
            {
                gzip.CopyTo(target);
                target.Position = 0;
                return new XmlSerializer(typeof(CanvasRecoveryDraft)).Deserialize(target) as CanvasRecoveryDraft;
            }
        }

        /// <summary>
        /// Builds a copy without the Checksum field and hashes the UTF-8 bytes of its ToBase64Xml
        /// output, so the stored checksum never includes itself and Save and TryRead compute the
        /// same value.
        /// </summary>
        private static string ComputeDraftChecksum(CanvasRecoveryDraft draft)
        {
            var clone = new CanvasRecoveryDraft
            {
                DraftId = draft.DraftId,
                AppName = draft.AppName,
                UserId = draft.UserId,
                Status = draft.Status,
                CanvasData = draft.CanvasData,
                PanelSetting = draft.PanelSetting,
                Images = draft.Images,
                ContentHash = draft.ContentHash,
                UpdatedAtUtc = draft.UpdatedAtUtc
            };
            using (var sha256 = SHA256.Create())
            {
                var bytes = Encoding.UTF8.GetBytes(clone.ToBase64Xml());
                return Convert.ToBase64String(sha256.ComputeHash(bytes));
            }
        }

        /// <summary>
        /// Hashes a byte stream: the image count as text, a 0x00 separator, then each image's data
        /// and fields. Returns "" for a null list, so a draft with no image list and one with an
        /// empty list hash differently.
        /// </summary>
        private static string ComputeImagesHash(IEnumerable<CanvasRecoveryImage> images)
        {
            if (images == null)
                return "";

            Func<byte[], byte[]> safeBytes = bytes => bytes ?? Array.Empty<byte>();

            var sha256 = SHA256.Create();
            
            var bytesList = new List<byte>();
            // For example, three images start the stream with the byte for "3" followed by 0x00.
            bytesList.AddRange(Encoding.UTF8.GetBytes(images.Count().ToString()));
            bytesList.Add(0x00);

            // Sorting by data length, then X, then Y makes the hash independent of list order;
            // images that tie on all three keys keep their list order, since OrderBy is stable.
            var sortedImages = images.OrderBy(i => safeBytes(i.Data).Length).ThenBy(i => i.X).ThenBy(i => i.Y).ToList();

            foreach (var img in sortedImages)
            {
                var dataBytes = safeBytes(img.Data);
                bytesList.AddRange(dataBytes);
                // BitConverter uses the machine's byte order: each double adds 8 bytes, Visible 1
                // and ZIndex 4, so each image adds its data length plus 45 bytes.
                bytesList.AddRange(BitConverter.GetBytes(img.X));
                bytesList.AddRange(BitConverter.GetBytes(img.Y));
                bytesList.AddRange(BitConverter.GetBytes(img.Width));
                bytesList.AddRange(BitConverter.GetBytes(img.Height));
                bytesList.AddRange(BitConverter.GetBytes(img.RotateAngle));
                bytesList.AddRange(BitConverter.GetBytes(img.Visible));
                bytesList.AddRange(BitConverter.GetBytes(img.ZIndex));
            }

            return Convert.ToBase64String(sha256.ComputeHash(bytesList.ToArray()));
        }

        private static string ComputeHash(string value)
        {
            using (var sha256 = SHA256.Create())
                return Convert.ToBase64String(sha256.ComputeHash(Encoding.UTF8.GetBytes(value)));
        }

        /// <summary>
        /// All drafts of one user for one application share this folder; every part passes through
        /// SanitizePathPart.
        /// </summary>
        private static string GetUserDirectory(string appName, string userId)
        {
            return Path.Combine(Paths.JalnovoOSData, "Draft", SanitizePathPart(appName), SanitizePathPart(userId));
        }

        private static string GetDraftDirectory(string appName, string userId, string draftId)
        {
            return Path.Combine(GetUserDirectory(appName, userId), SanitizePathPart(draftId));
        }

        /// <summary>
        /// Turns any value into one folder name: null or blank input gives "unknown", invalid file
        /// name characters become "_", and trailing dots and outer whitespace are removed; for
        /// example "..." becomes "" and then "unknown".
        /// </summary>
        private static string SanitizePathPart(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return "unknown";
            var invalid = Path.GetInvalidFileNameChars();
            var cleaned = new string((value ?? "").Select(c => invalid.Contains(c) ? '_' : c).ToArray()).Trim().TrimEnd('.');
            return string.IsNullOrWhiteSpace(cleaned) ? "unknown" : cleaned;
        }

        /// <summary>
        /// Removes the folder only when it holds no files, and ignores any error, so cleanup never
        /// fails the caller.
        /// </summary>
        private static void DeleteDirectoryIfEmpty(string directory)
        {
            try
            {
                if (Directory.Exists(directory) && Directory.GetFiles(directory).Length == 0)
                    Directory.Delete(directory, false);
            }
            catch
            {
            }
        }
    }

    #endregion

    #region Session

    /// <summary>
    /// Tracks one open canvas. A Pending draft is written only when the content hash differs from
    /// the last state that was saved or captured. All disk work is queued so that it runs in call
    /// order. Call InitializeBaseline or InitializeRestored first, because before that Capture,
    /// Commit and Discard do nothing.
    /// </summary>
    public sealed class CanvasRecoverySession
    {
        private readonly object syncRoot = new object();
        /// <summary>
        /// Each queued action continues the previous task whatever its outcome, so a failed write
        /// does not stop the later ones.
        /// </summary>
        private Task writeChain = Task.FromResult(0);
        /// <summary>
        /// Hash of the last committed or initial content; used while no Pending draft exists.
        /// </summary>
        private string baselineHash;
        /// <summary>
        /// Hash of the last captured content; used while a Pending draft exists, so identical
        /// captures in a row are skipped.
        /// </summary>
        private string lastSnapshotHash;
        private long revision;

        public string DraftId { get; private set; }
        public bool IsInitialized { get; private set; }
        public bool HasPendingDraft { get; private set; }

        /// <summary>
        /// For a freshly opened canvas: its content becomes the baseline and nothing is Pending, so
        /// the first Capture with the same content does nothing.
        /// </summary>
        public void InitializeBaseline(CanvasRecoveryDraft draft)
        {
            if (draft == null)
                return;

            lock (syncRoot)
            {
                DraftId = draft.DraftId;
                baselineHash = CanvasRecoveryRepository.ComputeContentHash(draft);
                IsInitialized = true;
                HasPendingDraft = false;
            }
        }

        /// <summary>
        /// For a canvas restored from a draft: the draft already exists on disk as Pending, so
        /// later captures are compared with the restored content rather than a baseline.
        /// </summary>
        public void InitializeRestored(CanvasRecoveryDraft draft)
        {
            if (draft == null)
                return;

            lock (syncRoot)
            {
                DraftId = draft.DraftId;
                lastSnapshotHash = CanvasRecoveryRepository.ComputeContentHash(draft);
                HasPendingDraft = true;
                IsInitialized = true;
            }
        }

        /// <summary>
        /// Example: with baseline H0, capturing H0 does nothing; capturing H1 marks the draft
        /// Pending and saves it; H1 again is skipped; H2 saves again. Save reads the draft object
        /// when the queued action runs, not at Capture time.
        /// </summary>
        public void Capture(CanvasRecoveryDraft draft)
        {
            if (!CanvasRecoveryOptions.Enabled || draft == null)
                return;

            // Hashing runs outside the lock, so a long hash does not block the other session
            // calls.
            var draftHash = CanvasRecoveryRepository.ComputeContentHash(draft);
            lock (syncRoot)
            {
                // Captures for a different DraftId are ignored, ignoring case, so one session only
                // ever writes its own draft.
                if (!IsInitialized || string.Equals(DraftId, draft.DraftId, StringComparison.OrdinalIgnoreCase) == false)
                    return;

                revision++;
                if (HasPendingDraft)
                {
                    if (string.Equals(lastSnapshotHash, draftHash, StringComparison.Ordinal))
                        return;

                    draft.Status = CanvasRecoveryRepository.PendingState;
                    lastSnapshotHash = draftHash;
                }
                else
                {
                    // A return to the baseline content creates no draft.
                    if (string.Equals(baselineHash, draftHash, StringComparison.Ordinal))
                        return;

                    draft.Status = CanvasRecoveryRepository.PendingState;
                    HasPendingDraft = true;
                    lastSnapshotHash = draftHash;
                }
            }

            // Queued outside the lock; Enqueue takes the lock again itself.
            Enqueue(() => CanvasRecoveryRepository.Save(draft));
        }

        /// <summary>
        /// Takes the current content as the new baseline, so captures with the same content create
        /// no draft; then queues marking the draft Committed on disk. The ids are copied first so
        /// the queued action does not read them from the draft later.
        /// </summary>
        public void Commit(CanvasRecoveryDraft currentDraft)
        {
            if (currentDraft == null)
                return;

            var appName = currentDraft.AppName;
            var userId = currentDraft.UserId;
            var draftId = currentDraft.DraftId;
            lock (syncRoot)
            {
                if (!IsInitialized || !string.Equals(DraftId, draftId, StringComparison.OrdinalIgnoreCase))
                    return;

                revision++;
                baselineHash = CanvasRecoveryRepository.ComputeContentHash(currentDraft);
                lastSnapshotHash = null;
                HasPendingDraft = false;
            }

            Enqueue(() => CanvasRecoveryRepository.Commit(appName, userId, draftId));
        }

        /// <summary>
        /// The baseline is kept here, so a later Capture whose content still differs from it writes
        /// a new Pending draft.
        /// </summary>
        public void Discard(CanvasRecoveryDraft currentDraft)
        {
            if (currentDraft == null)
                return;

            lock (syncRoot)
            {
                if (!IsInitialized || !string.Equals(DraftId, currentDraft.DraftId, StringComparison.OrdinalIgnoreCase))
                    return;

                revision++;
                lastSnapshotHash = null;
                HasPendingDraft = false;
            }

            Enqueue(() => CanvasRecoveryRepository.Discard(currentDraft));
        }

        /// <summary>
        /// The last capture before the canvas closes: true when the content is still the baseline,
        /// so nothing is left to keep (a Pending draft of edits since undone is discarded); false
        /// when there is unsaved work, or the session started from a restored draft.
        /// </summary>
        public bool TryCaptureFinal(CanvasRecoveryDraft draft)
        {
            if (draft == null)
                return false;

            var draftHash = CanvasRecoveryRepository.ComputeContentHash(draft);
            lock (syncRoot)
            {
                if (!IsInitialized || !string.Equals(DraftId, draft.DraftId, StringComparison.OrdinalIgnoreCase) ||
                    !string.Equals(baselineHash, draftHash, StringComparison.Ordinal))
                    return false;
            }

            if (HasPendingDraft)
                Discard(draft);
            return true;
        }

        /// <summary>
        /// Chains the action under the lock, so two callers can never both continue the same task.
        /// </summary>
        private void Enqueue(Action action)
        {
            lock (syncRoot)
            {
                // TaskScheduler.Default runs the writes on the thread pool rather than the
                // caller's synchronization context, so the UI thread is not blocked.
                writeChain = writeChain.ContinueWith(_ => action(), TaskScheduler.Default);
            }
        }
    }

    #endregion

    #region Startup

    /// <summary>
    /// Process-wide state for the startup prompt: the users already checked, and, per user, the
    /// draft ids found at startup that have not yet been restored or deleted.
    /// </summary>
    public static class CanvasRecoveryStartup
    {
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Once a user id is here, CheckAndPrompt does nothing for it again until the process
        /// restarts, even if that first check found no drafts.
        /// </summary>
        private static readonly HashSet<string> CheckedUsers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Only holds ids; each lookup re-reads the disk, so drafts committed or discarded since
        /// then drop out.
        /// </summary>
        private static readonly Dictionary<string, HashSet<string>> DeferredDraftIds =
            new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Raised with a null sender whenever the deferred set is replaced or shrinks, outside the
        /// lock.
        /// </summary>
        public static event EventHandler DeferredDraftsChanged;

        /// <summary>
        /// Runs a full disk scan of the user's drafts on every read.
        /// </summary>
        public static bool HasDeferredDrafts
        {
            get
            {
                if (!CanvasRecoveryOptions.Enabled)
                    return false;

                return FindDeferredDrafts(CanvasRecoveryOptions.CurrentUserId).Count > 0;
            }
        }

        /// <summary>
        /// Marks the user as checked before scanning, then records every Pending draft as deferred
        /// and shows the list without blocking; drafts the user does not act on stay deferred for
        /// ShowDeferredDrafts.
        /// </summary>
        public static void CheckAndPrompt(Window owner, Func<CanvasRecoveryDraft, bool> restoreDraft)
        {
            if (!CanvasRecoveryOptions.Enabled)
                return;

            var userId = CanvasRecoveryOptions.CurrentUserId;
            lock (SyncRoot)
            {
                if (!CheckedUsers.Add(userId))
                    return;
            }

            var drafts = CanvasRecoveryRepository.FindPending(CanvasRecoveryOptions.AppName, userId);
            if (drafts.Count == 0)
                return;

            // Every found draft counts as deferred until the window reports it handled, so closing
            // the window early keeps the rest available.
            SetDeferredDrafts(userId, drafts);
            ShowDraftWindow(owner, restoreDraft, userId, drafts);
        }

        public static void ShowDeferredDrafts(Window owner, Func<CanvasRecoveryDraft, bool> restoreDraft)
        {
            if (!CanvasRecoveryOptions.Enabled)
                return;

            var userId = CanvasRecoveryOptions.CurrentUserId;
            var drafts = FindDeferredDrafts(userId);
            if (drafts.Count == 0)
                return;

            ShowDraftWindow(owner, restoreDraft, userId, drafts);
        }

        /// <summary>
        /// The window's handled callback captures userId, so a draft handled later is removed from
        /// the right user's set.
        /// </summary>
        private static void ShowDraftWindow(Window owner, Func<CanvasRecoveryDraft, bool> restoreDraft, string userId, IEnumerable<CanvasRecoveryDraft> drafts)
        {
            var draftList = drafts.Where(d => d != null).ToList();
            if (draftList.Count == 0)
                return;

            var window = new RecoveryDraftListWindow(draftList, restoreDraft, d => MarkDraftHandled(userId, d));

            window.Owner = owner;
            window.Show();
        }

        /// <summary>
        /// Replaces the user's whole deferred set with the given ids, skipping null drafts and
        /// blank ids.
        /// </summary>
        private static void SetDeferredDrafts(string userId, IEnumerable<CanvasRecoveryDraft> drafts)
        {
            if (string.IsNullOrEmpty(userId) || drafts == null)
                return;

            var draftIds = drafts
                .Where(d => d != null)
                .Select(d => d.DraftId)
                .Where(id => !string.IsNullOrWhiteSpace(id))
                .ToList();

            lock (SyncRoot)
            {
                HashSet<string> set;
                if (!DeferredDraftIds.TryGetValue(userId, out set) || set == null)
                {
                    set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    DeferredDraftIds[userId] = set;
                }

                set.Clear();
                foreach (var id in draftIds)
                    set.Add(id);
            }

            NotifyDeferredDraftsChanged();
        }

        /// <summary>
        /// The set is copied under the lock and the disk scan runs outside it, so a long scan does
        /// not hold the lock.
        /// </summary>
        private static List<CanvasRecoveryDraft> FindDeferredDrafts(string userId)
        {
            if (string.IsNullOrEmpty(userId))
                return new List<CanvasRecoveryDraft>();

            HashSet<string> deferredIds;
            lock (SyncRoot)
            {
                if (!DeferredDraftIds.TryGetValue(userId, out deferredIds) || deferredIds == null)
                    return new List<CanvasRecoveryDraft>();

                deferredIds = new HashSet<string>(deferredIds, StringComparer.OrdinalIgnoreCase);
            }

            // Only drafts that are both deferred and still Pending on disk are returned.
            return CanvasRecoveryRepository.FindPending(CanvasRecoveryOptions.AppName, userId)
                .Where(draft => deferredIds.Contains(draft.DraftId))
                .ToList();
        }

        /// <summary>
        /// Mark a draft as handled
        /// </summary>
        /// <param name="userId">The current user identifier.</param>
        /// <param name="draft">The draft that was saved/deleted.</param>
        private static void MarkDraftHandled(string userId, CanvasRecoveryDraft draft)
        {
            if (string.IsNullOrEmpty(userId) || draft == null)
                return;

            lock (SyncRoot)
            {
                HashSet<string> set;
                if (!DeferredDraftIds.TryGetValue(userId, out set) || set == null)
                    return;

                // DraftId is matched without regard to case, like the rest of the lookups.
                set.RemoveWhere(id => string.Equals(id, draft.DraftId, StringComparison.OrdinalIgnoreCase));
            }

            NotifyDeferredDraftsChanged();
        }

        /// <summary>
        /// The delegate is copied first, so a handler that unsubscribes meanwhile cannot cause a
        /// null call.
        /// </summary>
        private static void NotifyDeferredDraftsChanged()
        {
            var handler = DeferredDraftsChanged;
            handler?.Invoke(null, EventArgs.Empty);
        }
    }

    public partial class RecoveryDraftListWindow : Window
    {
        /// <summary>
        /// Display row for one draft; Title and LastEdited are worked out once when the row is
        /// built.
        /// </summary>
        private sealed class RecoveryDraftListItem
        {
            private readonly CanvasRecoveryDraft draft;
            private readonly string title;
            private readonly string lastEdited;
            public RecoveryDraftListItem(CanvasRecoveryDraft draft)
            {
                this.draft = draft;
                this.title = Path.GetFileNameWithoutExtension(draft.Title);
                // UpdatedAtUtc is UTC, shown in local time using the current culture's format.
                this.lastEdited = draft.UpdatedAtUtc.ToLocalTime().ToString();
            }

            public CanvasRecoveryDraft Draft => draft;
            public string Title => title;
            public string LastEdited => lastEdited;
        }

        /// <summary>
        /// Rows still shown; the window closes once a restore or delete empties it.
        /// </summary>
        private readonly ObservableCollection<RecoveryDraftListItem> items;
        private readonly Func<CanvasRecoveryDraft, bool> restoreDraft;
        private readonly Action<CanvasRecoveryDraft> draftHandled;

        public RecoveryDraftListWindow(IEnumerable<CanvasRecoveryDraft> drafts, Func<CanvasRecoveryDraft, bool> restoreDraft, Action<CanvasRecoveryDraft> draftHandled)
        {
            InitializeComponent();
            this.items = new ObservableCollection<RecoveryDraftListItem>(
                drafts.Where(d => d != null).Select(d => new RecoveryDraftListItem(d))
            );

            this.restoreDraft = restoreDraft;
            this.draftHandled = draftHandled;
            DraftList.ItemsSource = items;
        }

        /// <summary>
        /// Returns a new list each time, built from the rows the user has selected in the list.
        /// </summary>
        private List<CanvasRecoveryDraft> SelectedDrafts => DraftList.SelectedItems.Cast<RecoveryDraftListItem>().Select(item => item.Draft).ToList();

        /// <summary>
        /// Restores only the first selected draft, even though several can be selected.
        /// </summary>
        private void RestoreButton_Click(object sender, RoutedEventArgs e)
        {
            var draft = SelectedDrafts.FirstOrDefault();
            if (draft == null)
                return;

            // A missing callback or a false result leaves the row and the deferred entry in place.
            var restored = restoreDraft != null && restoreDraft(draft);
            if (!restored)
                return;

            draftHandled?.Invoke(draft);
            var item = items.FirstOrDefault(candidate => candidate.Draft == draft);
            if (item != null)
                items.Remove(item);

            if (items.Count == 0)
                Close();
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            // Materialized before the loop, so removing rows inside the loop does not affect the
            // drafts being iterated.
            var selectedDrafts = SelectedDrafts.ToList();
            if (selectedDrafts.Count == 0)
                return;
            // Nothing is deleted unless the user confirms with OK.
            if (!MessageService.Show("復元データを削除しますか?", "", true))
                return;

            foreach (var draft in selectedDrafts)
            {
                // Runs on the UI thread and directly, not through a session's write queue, marking
                // each draft Discarded on disk.
                CanvasRecoveryRepository.Discard(draft);
                draftHandled?.Invoke(draft);
                var item = items.FirstOrDefault(candidate => candidate.Draft == draft);
                if (item != null)
                    items.Remove(item);
            }

            if (items.Count == 0)
                Close();
        }

        /// <summary>
        /// DragMove only works while the left button is down, which is why it is called from this
        /// handler; it lets the custom title bar move the window.
        /// </summary>
        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }

    #endregion
}

// Draft recovery through the session the design screen keeps and the repository its draft
// list reads: the screen (DesignUserCtrl) and the list window are WPF and are followed through the
// code; here a draft is written as the screen's captures write it, found as the shell's start finds
// it, read back, and deleted as the list's delete does. The files stay protected (DPAPI).
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CanvasView.Recovery;
using Common;
using Xunit;

namespace Tests.Canvas
{
    public class RecoveryTests : IDisposable
    {
        const string Door = "PPP00000001,NAME door\r\nPP1P1)\r\nPP2 0,0\r\n1100,0\r\n1100,700\r\nPP2\r\n";
        readonly string folder = Path.Combine(Path.GetTempPath(), "drafts-" + Guid.NewGuid().ToString("N"));

        public RecoveryTests()
        {
            Paths.JalnovoOSData = folder;
            Velnovik.CurrentUserId = "demo";
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        static CanvasRecoveryDraft Draft(string id, string canvas) => new CanvasRecoveryDraft
        {
            DraftId = id, AppName = CanvasRecoveryOptions.AppName, UserId = CanvasRecoveryOptions.CurrentUserId,
            Title = "door.plt", CanvasData = canvas, PanelSetting = "1100,700", UpdatedAtUtc = DateTime.UtcNow,
            Status = CanvasRecoveryRepository.PendingState
        };

        static CanvasRecoveryDraft[] Pending(int count)
        {
            CanvasRecoveryDraft[] found = null;
            SpinWait.SpinUntil(() => (found = CanvasRecoveryRepository.FindPending(CanvasRecoveryOptions.AppName, CanvasRecoveryOptions.CurrentUserId).ToArray()).Length == count, 5000);
            return found;
        }

        // the opened pattern is the baseline (no draft); an edit writes a Pending draft, which
        // the start finds and reads back whole, protected on disk; deleting it leaves none pending.
        [Fact]
        public void Draft_WriteListReadDelete()
        {
            var session = new CanvasRecoverySession();
            session.InitializeBaseline(Draft("d1", Door));
            session.Capture(Draft("d1", Door));
            Assert.Empty(Pending(0));

            session.Capture(Draft("d1", Door + "PP1P1)\r\nPP2 0,0\r\n50,50\r\nPP2\r\n"));
            var draft = Assert.Single(Pending(1));
            Assert.Equal(("d1", "door.plt", "1100,700", CanvasRecoveryRepository.PendingState), (draft.DraftId, draft.Title, draft.PanelSetting, draft.Status));
            Assert.EndsWith("50,50\r\nPP2\r\n", draft.CanvasData);
            var file = Directory.GetFiles(folder, "current.draft", SearchOption.AllDirectories).Single();
            Assert.DoesNotContain("50,50", File.ReadAllText(file));

            CanvasRecoveryRepository.Discard(draft);
            Assert.Empty(Pending(0));
            Assert.False(CanvasRecoveryStartup.HasDeferredDrafts);
        }

        // a save commits the draft (not offered again); a close with the content back at the
        // baseline needs no prompt and drops the draft of the edits undone; edits keep the prompt.
        [Fact]
        public void Session_CommitAndFinalCapture()
        {
            var session = new CanvasRecoverySession();
            session.InitializeBaseline(Draft("d2", Door));
            Assert.True(session.TryCaptureFinal(Draft("d2", Door)));
            session.Capture(Draft("d2", "edited"));
            Assert.Single(Pending(1));
            Assert.False(session.TryCaptureFinal(Draft("d2", "edited")));
            session.Commit(Draft("d2", "edited"));
            Assert.Empty(Pending(0));

            session.Capture(Draft("d2", "edited again"));
            Assert.Single(Pending(1));
            Assert.True(session.TryCaptureFinal(Draft("d2", "edited")));
            Assert.Empty(Pending(0));
        }

        // a current draft that no longer reads (cut short by a crash) gives way to the one
        // before it; another user's drafts and a draft of no user are not listed.
        [Fact]
        public void Repository_PreviousGenerationAndOwnUserOnly()
        {
            CanvasRecoveryRepository.Save(Draft("d3", "first"));
            CanvasRecoveryRepository.Save(Draft("d3", "second"));
            Assert.Equal("second", Assert.Single(Pending(1)).CanvasData);
            var current = Directory.GetFiles(folder, "current.draft", SearchOption.AllDirectories).Single();
            File.WriteAllText(current, File.ReadAllText(current).Substring(0, 40));
            Assert.Equal("first", Assert.Single(Pending(1)).CanvasData);

            Velnovik.CurrentUserId = "shop2";
            Assert.Empty(Pending(0));
            var nobody = Draft("d4", "x");
            nobody.UserId = "";
            CanvasRecoveryRepository.Save(nobody);
            Assert.DoesNotContain(Directory.GetDirectories(Path.Combine(folder, "Draft", CanvasRecoveryOptions.AppName)), d => d.EndsWith("unknown"));
        }
    }
}

/*
 * The draft-recovery settings of the client, read by CanvasView.Recovery (CanvasRecoveryOptions):
 * whether unsaved designs are kept as drafts, how often the design screen captures one, the
 * application folder the drafts go under and the signed-in user they belong to (set at sign-in).
 */
namespace Common
{
    public static class Velnovik
    {
        public static bool BackupEnabled { get; set; } = true;

        public static int BackupIntervalSeconds { get; set; } = 30;

        public static string AppName { get; set; } = "FilmDesigner";

        /// <summary>
        /// The signed-in user ("" when nobody is: no draft is kept or looked for).
        /// </summary>
        public static string CurrentUserId { get; set; } = string.Empty;
    }
}

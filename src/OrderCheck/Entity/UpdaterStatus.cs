/*
 * Lists three updater outcomes, with Error kept separate from True and False.
 */
namespace OrderCheck.Entity {
    internal enum UpdaterStatus {
        True,
        False,
        Error,
    }
}

/*
 * Twelve constants with implicit values from Email = 0 to FolderSearch = 11.
 */
namespace GarnoTor
{
    public enum ExchangeImageIndex
    {
        Email,
        Inbox,
        SentMail,
        Draft,
        Trash,
        JunkMail,
        Calendar,
        Contact,
        Task,
        Journal,
        QuickSteps,
        FolderSearch
    }
}

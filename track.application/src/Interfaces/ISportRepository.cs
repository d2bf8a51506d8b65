/*
 * Declares a repository interface for sports that defines no members.
 */
namespace track.application.Interfaces
{
   public interface ISportRepository
   {
   }
}

/*
 * Declares visitor queries: cards not yet returned for a card number, and stepping between
 * visitors by their sequential number.
 */
using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Interfaces
{
   public interface IVisitorRepository
   {
      List<ReturnCardDto> GetVisitorUnreturnedCard(string cardNumber);
      Guid? GetNextVisitorId(int currentNumber);
      Guid? GetPreviousVisitorId(int currentNumber);
      int GetMaxVisitorNumber();
   }
}

/*
 * Splits a day's counted overtime minutes into concrete time intervals taken from the day's clock
 * movements, and stores each interval as an extra-hour record for the work resume. Existing
 * records that match an interval exactly are kept, new ones are added, and any that are no longer
 * produced are deleted. The two private helpers change workResume.ExtraHoursTimeSpan to account
 * for tolerance windows around the scheduled entry and exit. SaveWorkResumeExtraHoursDetails reads
 * that same field as its minute budget, so any tolerance adjustment has to run before it for the
 * stored intervals to reflect it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.domain;
using track.domain.Entities;

namespace track.application.Logic
{
	public partial class Core
	{
		/// <summary>
		/// Works only when haveInfo is true and workResume is not null. The overtime total becomes
		/// a whole-minute budget, and walking the movements in list order consumes it one interval
		/// at a time. Each interval either reuses an existing record with the same start and end or
		/// is added through CrudService. When the budget fits inside the current interval, a
		/// partial interval is written and the walk stops. Existing records that were not matched
		/// are deleted at the end. A budget of zero or less removes every record of the resume.
		/// </summary>
		public void SaveWorkResumeExtraHoursDetails(bool haveInfo, WorkResumeDto workResume, ScheduleDto schedule,
			List<MovementDto> todayTimeMovementsList)
		{
			if (haveInfo && workResume is not null)
			{
				DateTime lastMovementDate;

				// Existing records are loaded once. Every later match compares ExtraStart and
				// ExtraEnd for exact equality, so moving a boundary by even one minute produces a
				// new row, and the old row is deleted as unmatched.
				List<WorkResumeExtraHourDto> workResumeExtraHourList = _logic.WorkResumeRepository
					.GetWorkResumeExtraHoursListDto(new List<Guid> { workResume.IdWorkResume });

				// Collects the ids of existing records that this run produced again. Records added
				// during this call are not in workResumeExtraHourList, so the deletion loops never
				// touch them.
				HashSet<Guid> workResumeExtraHourToKeep = new();
				// The cast truncates toward zero: 90.7 minutes becomes 90 and -5.5 becomes -5.
				// Anything that is not positive goes to the delete-all branch.
				int extraMinutes = (int)workResume.ExtraHoursTimeSpan.TotalMinutes;
				
				if (extraMinutes > 0)
				{
					// A new resume counts as approved only when the parameters do not require
					// approval. An existing resume keeps its stored flag. The value is copied onto
					// every record created in this call.
					bool extraHoursAproved = workResume.IsNew
						? !_logic.Parameters.ParametersDto.ApprovalExtraHoursRequired
						: workResume.ExtraHoursAproved;

					// Scheduled working days place overtime relative to the scheduled entry, exit
					// and breaks. Days without a schedule, and holidays, go to the simpler
					// entry-to-exit pairing in the else branch.
					if (schedule.EmployeeHasSchedule && !workResume.IsHoliday)
					{
						if (todayTimeMovementsList != null)
						{
							// Captured before the loop so that any budget left after the walk can
							// be anchored to the day's final movement, whatever its type.
							lastMovementDate = DomainLogicHelper.GetCorrectMovementDate(
								_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements,
								todayTimeMovementsList[todayTimeMovementsList.Count - 1]);

							// The loop index is also advanced inside the body (i++ or i += 1) to
							// skip the partner movement of a pair already counted, so one movement
							// is never counted twice.
							for (int i = 0; i < todayTimeMovementsList.Count; i++)
							{
								MovementDto movement = todayTimeMovementsList[i];
								// Every timestamp passes through the same helper with the same
								// IgnoreSecondsOfMovements flag. This keeps interval boundaries
								// consistent with the ones stored on earlier runs, so exact
								// matching can find them.
								DateTime movementDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, movement);

								// An ignored movement is skipped only as the current movement. It
								// can still be read as the next or previous neighbour of another
								// movement.
								if (!movement.IgnoreMove)
								{
									// Used only by the exit branch, to decide whether the
									// remaining budget is anchored at this exit.
									bool isLastMov = i == todayTimeMovementsList.Count - 1;

									// entrada
									if (DomainLogicHelper.IsEntryMovement(movement.MovimentType, false))
									{
										// existem mais movimentos no dia?
										if (i + 1 < todayTimeMovementsList.Count &&
										    (movementDate < schedule.StartEntryHourDate ||
										     (movementDate < schedule.EntryHourDate &&
										      !_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod)))
										{
											// proximo movimento
											MovementDto nextDayMov = todayTimeMovementsList[i + 1];

											// Looked at only when the entry is before the
											// tolerance start, or before the scheduled entry while
											// the discount-tolerance flag is off.
											DateTime nextMovementDate =
												DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextDayMov);

											// The employee was still present at the scheduled
											// entry time, so the early part runs from the entry to
											// EntryHourDate. For example, an entry at 07:30
											// against a scheduled entry of 08:00 gives
											// delayMinutes = 30.
											if (nextMovementDate > schedule.EntryHourDate)
											{
												// atraso aplicavel
												int delayMinutes = (int)(schedule.EntryHourDate - movementDate).TotalMinutes;

												// If the budget covers the whole early interval, the
												// interval is recorded and the budget is reduced.
												// Otherwise only the budget's worth is recorded,
												// starting at the entry.
												if (extraMinutes >= delayMinutes)
												{
													// Durations are stored as a time of day on the fixed
													// date 2000-01-01. For example, 30 minutes becomes
													// 2000-01-01 00:30.
													DateTime delay = new DateTime(2000, 1, 1).AddMinutes(delayMinutes);

													WorkResumeExtraHourDto resume = workResumeExtraHourList.FirstOrDefault(x =>
														x.ExtraStart == movementDate && x.ExtraEnd == schedule.EntryHourDate);

													if (resume is null)
													{
														_logic.CrudService.Add(new WorkResumeExtraHourDto
														{
															IdWorkResume = workResume.IdWorkResume,
															ExtraStart = movementDate,
															ExtraEnd = schedule.EntryHourDate,
															ExtraHours = delay,
															ExtraHoursApproved = extraHoursAproved
														});
													}
													else
													{
														// Marking the record as kept stops the cleanup loop
														// from deleting it.
														workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
													}

													// desconta os minutos
													extraMinutes -= delayMinutes;
												}
												else
												{
													// The partial interval starts at the entry and lasts
													// the remaining budget. For example, an entry at
													// 07:30 with 20 minutes left gives 07:30–07:50. The
													// budget then drops to zero and the break skips the
													// leftover block.
													DateTime newMov = movementDate.AddMinutes(extraMinutes);
													DateTime delay = new DateTime(2000, 1, 1).AddMinutes(extraMinutes);

													WorkResumeExtraHourDto resume =
														workResumeExtraHourList.FirstOrDefault(x => x.ExtraStart == movementDate && x.ExtraEnd == newMov);

													if (resume is null)
													{
														_logic.CrudService.Add(new WorkResumeExtraHourDto
														{
															IdWorkResume = workResume.IdWorkResume,
															ExtraStart = movementDate,
															ExtraEnd = newMov,
															ExtraHours = delay,
															ExtraHoursApproved = extraHoursAproved
														});
													}
													else
													{
														workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
													}

													// como encontramos o atraso da entrada e ja desconta os minutos entao temos de zerar o valor do "minutos extra" pois esta tudo resolvido
													extraMinutes = 0;
													break;
												}
											}
											// movimento seguinte é uma saida
											else if (DomainLogicHelper.IsExitMovement(nextDayMov.MovimentType, false))
											{
												// The next movement is an exit at or before the
												// scheduled entry, so the whole span counts. For
												// example, 06:00 to 07:00 gives 60.
												int extraHourEntry = (int)(nextMovementDate - movementDate).TotalMinutes;

												if (extraMinutes >= extraHourEntry)
												{
													DateTime hour = new DateTime(2000, 1, 1).AddMinutes(extraHourEntry);

													WorkResumeExtraHourDto resume = workResumeExtraHourList.FirstOrDefault(x =>
														x.ExtraStart == movementDate && x.ExtraEnd == nextMovementDate);

													if (resume is null)
													{
														_logic.CrudService.Add(new WorkResumeExtraHourDto
														{
															IdWorkResume = workResume.IdWorkResume,
															ExtraStart = movementDate,
															ExtraEnd = nextMovementDate,
															ExtraHours = hour,
															ExtraHoursApproved = extraHoursAproved
														});
													}
													else
													{
														workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
													}

													// desconta os minutos
													extraMinutes -= extraHourEntry;
												}
												else
												{
													// Uses the same start-anchored partial interval as
													// the early-entry case, running from this entry for
													// the remaining budget.
													DateTime newMov = movementDate.AddMinutes(extraMinutes);
													DateTime hour = new DateTime(2000, 1, 1).AddMinutes(extraMinutes);

													WorkResumeExtraHourDto resume =
														workResumeExtraHourList.FirstOrDefault(x => x.ExtraStart == movementDate && x.ExtraEnd == newMov);

													if (resume is null)
													{
														_logic.CrudService.Add(new WorkResumeExtraHourDto
														{
															IdWorkResume = workResume.IdWorkResume,
															ExtraStart = movementDate,
															ExtraEnd = newMov,
															ExtraHours = hour,
															ExtraHoursApproved = extraHoursAproved
														});
													}
													else
													{
														workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
													}

													// os minutos extra ficam todos atribuidos a este periodo
													extraMinutes = 0;
													break;
												}

												// como o movimento seguinte é saida entao podemos incrementar o "i" para nao voltar a contabilizar essa saida
												i++;
											}
										}
									}
									// saida
									else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork ||
									         movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
									{
										// existem mais movimentos no dia?
										if (i > 0 &&
										    (movementDate > schedule.StopExitHourDate ||
										     (movementDate > schedule.ExitHourDate &&
										      !_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod)))
										{
											// movimento anterior
											MovementDto previousMov = todayTimeMovementsList[i - 1];

											// Read only for exits past the stop-exit tolerance
											// bound, or past the scheduled exit while the
											// discount-tolerance flag is off. The i > 0 check
											// guarantees the previous movement exists.
											DateTime previousMovementDate = DomainLogicHelper.GetCorrectMovementDate(
												_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, previousMov);

											// The previous movement is before the scheduled exit,
											// so work ran across the scheduled exit time.
											if (previousMovementDate < schedule.ExitHourDate)
											{
												// caso a saida seja o ultimo movimento
												if (isLastMov)
												{
													// When this exit ends the day, the whole remaining
													// budget is placed as one block ending at the exit.
													DateTime dateStartExtra = movementDate.AddMinutes(-extraMinutes);
													// Taking the difference of a whole-minute AddMinutes
													// step gives back the same count, so startMinutes
													// equals extraMinutes. For example, an exit at 18:40
													// with 40 minutes left gives 18:00–18:40, and the
													// budget reaches zero.
													int startMinutes = (int)(movementDate - dateStartExtra).TotalMinutes;

													if (extraMinutes >= startMinutes)
													{
														DateTime delay = new(2000, 1, 1);
														delay = delay.AddMinutes(startMinutes);

														WorkResumeExtraHourDto resume = workResumeExtraHourList.FirstOrDefault(x =>
															x.ExtraStart == dateStartExtra && x.ExtraEnd == movementDate);

														if (resume is null)
														{
															_logic.CrudService.Add(new WorkResumeExtraHourDto
															{
																IdWorkResume = workResume.IdWorkResume,
																ExtraStart = dateStartExtra,
																ExtraEnd = movementDate,
																ExtraHours = delay,
																ExtraHoursApproved = extraHoursAproved
															});
														}
														else
														{
															workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
														}

														// desconta os minutos
														extraMinutes -= startMinutes;
													}
													else
													{
														DateTime newMov = movementDate.AddMinutes(-extraMinutes);
														DateTime hour = new DateTime(2000, 1, 1).AddMinutes(extraMinutes);

														WorkResumeExtraHourDto resume = workResumeExtraHourList
															.FirstOrDefault(x => x.ExtraStart == newMov && x.ExtraEnd == movementDate);

														if (resume is null)
														{
															_logic.CrudService.Add(new WorkResumeExtraHourDto
															{
																IdWorkResume = workResume.IdWorkResume,
																ExtraStart = newMov,
																ExtraEnd = movementDate,
																ExtraHours = hour,
																ExtraHoursApproved = extraHoursAproved
															});
														}
														else
														{
															workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
														}

														// como encontramos o atraso da saida e ja desconta os minutos entao temos de zerar o valor do "minutos extra" pois esta tudo resolvido
														extraMinutes = 0;
														break;
													}
												}
												else
												{
													// A later movement exists, so only the time past the
													// scheduled exit counts here. For example, a
													// scheduled exit of 17:00 and a movement at 17:45
													// gives 45.
													int extraHourExit = (int)(movementDate - schedule.ExitHourDate).TotalMinutes;

													if (extraMinutes >= extraHourExit)
													{
														DateTime hour = new DateTime(2000, 1, 1).AddMinutes(extraHourExit);

														WorkResumeExtraHourDto resume = workResumeExtraHourList
															.FirstOrDefault(x => x.ExtraStart == schedule.ExitHourDate && x.ExtraEnd == movementDate);

														if (resume is null)
														{
															_logic.CrudService.Add(new WorkResumeExtraHourDto
															{
																IdWorkResume = workResume.IdWorkResume,
																ExtraStart = schedule.ExitHourDate,
																ExtraEnd = movementDate,
																ExtraHours = hour,
																ExtraHoursApproved = extraHoursAproved
															});
														}
														else
														{
															workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
														}

														// desconta os minutos
														extraMinutes -= extraHourExit;
													}
													else
													{
														// Partial exit intervals are anchored to the exit
														// and reach back by the remaining budget. For
														// example, an exit at 17:45 with 15 minutes left
														// gives 17:30–17:45.
														DateTime newMov = movementDate.AddMinutes(-extraMinutes);
														DateTime hour = new DateTime(2000, 1, 1).AddMinutes(extraMinutes);

														WorkResumeExtraHourDto resume =
															workResumeExtraHourList.FirstOrDefault(x => x.ExtraStart == newMov && x.ExtraEnd == movementDate);

														if (resume is null)
														{
															_logic.CrudService.Add(new WorkResumeExtraHourDto
															{
																IdWorkResume = workResume.IdWorkResume,
																ExtraStart = newMov,
																ExtraEnd = movementDate,
																ExtraHours = hour,
																ExtraHoursApproved = extraHoursAproved
															});
														}
														else
														{
															workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
														}

														// como encontramos o atraso da saida esta tudo resolvido
														extraMinutes = 0;
														break;
													}
												}
											}
											else
											{
												// movimento anterior é uma entrada
												if (DomainLogicHelper.IsEntryMovement(previousMov.MovimentType, false))
												{
													// The previous entry was at or after the scheduled
													// exit, so the whole entry-to-exit span is overtime.
													// For example, 19:00 to 20:30 gives 90.
													int extraHourExit = (int)(movementDate - previousMovementDate).TotalMinutes;

													if (extraMinutes >= extraHourExit)
													{
														DateTime hour = new DateTime(2000, 1, 1).AddMinutes(extraHourExit);

														WorkResumeExtraHourDto resume = workResumeExtraHourList
															.FirstOrDefault(x => x.ExtraStart == previousMovementDate && x.ExtraEnd == movementDate);

														if (resume is null)
														{
															_logic.CrudService.Add(new WorkResumeExtraHourDto
															{
																IdWorkResume = workResume.IdWorkResume,
																ExtraStart = previousMovementDate,
																ExtraEnd = movementDate,
																ExtraHours = hour,
																ExtraHoursApproved = extraHoursAproved
															});
														}
														else
														{
															workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
														}

														// desconta os minutos
														extraMinutes -= extraHourExit;
													}
													else
													{
														// Uses the same exit-anchored partial interval,
														// running from the remaining budget before this exit
														// up to it.
														DateTime newMov = movementDate.AddMinutes(-extraMinutes);
														DateTime hour = new DateTime(2000, 1, 1).AddMinutes(extraMinutes);

														WorkResumeExtraHourDto resume =
															workResumeExtraHourList.FirstOrDefault(x => x.ExtraStart == newMov && x.ExtraEnd == movementDate);

														if (resume is null)
														{
															_logic.CrudService.Add(new WorkResumeExtraHourDto
															{
																IdWorkResume = workResume.IdWorkResume,
																ExtraStart = newMov,
																ExtraEnd = movementDate,
																ExtraHours = hour,
																ExtraHoursApproved = extraHoursAproved
															});
														}
														else
														{
															workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
														}

														// como encontramos o atraso da saida e ja desconta os minutos entao temos de zerar o valor do "minutos extra" pois esta tudo resolvido
														extraMinutes = 0;
														break;
													}

													// como o movimento anterior é entrada entao podemos incrementar o "i" para nao contabilizar os movimentos de pausa da entrada
													i += 1;
												}
											}
										}
									}
									else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak && !workResume.RemoveBreakHour &&
									         i + 1 < todayTimeMovementsList.Count)
									{
										// Looks up the scheduled break for this departure time.
										// When none is found, no overtime is recorded, but the
										// return movement is still skipped below.
										BreakDto breakSc = GetCorrectBreak(schedule, movementDate);

										if (breakSc != null)
										{
											// proximo movimento
											MovementDto nextDayMov = todayTimeMovementsList[i + 1];
											// The branch condition guarantees the return movement
											// at i + 1 exists.
											DateTime nextMovementDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextDayMov);
											// The break length runs from leaving to the next
											// movement, whatever type that movement has.
											TimeSpan breakMinutes = nextMovementDate - movementDate;

											// Only the time part of Duration is used. For example,
											// a 01:00 duration compared with a 75-minute absence
											// qualifies; an absence of exactly 60 minutes does
											// not.
											if (breakMinutes > new TimeSpan(breakSc.Duration.Hour, breakSc.Duration.Minute, breakSc.Duration.Second))
											{
												// Leaving after the scheduled break start means the
												// time worked into the break counts. For example, a
												// break at 12:00 and leaving at 12:20 gives 20.
												if (movementDate > breakSc.EntryHourDate)
												{
													int delayMinutes = (int)(movementDate - breakSc.EntryHourDate).TotalMinutes;

													if (extraMinutes >= delayMinutes)
													{
														DateTime breakExtraHour = new DateTime(2000, 1, 1).AddMinutes(delayMinutes);

														WorkResumeExtraHourDto resume = workResumeExtraHourList.FirstOrDefault(x =>
															x.ExtraStart == breakSc.EntryHourDate && x.ExtraEnd == movementDate);

														if (resume is null)
														{
															_logic.CrudService.Add(new WorkResumeExtraHourDto
															{
																IdWorkResume = workResume.IdWorkResume,
																ExtraStart = breakSc.EntryHourDate,
																ExtraEnd = movementDate,
																ExtraHours = breakExtraHour,
																ExtraHoursApproved = extraHoursAproved
															});
														}
														else
														{
															workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
														}

														// desconta os minutos
														extraMinutes -= delayMinutes;
													}
													else
													{
														// This partial interval ends at the departure and
														// reaches back by the remaining budget.
														DateTime newMov = movementDate.AddMinutes(-extraMinutes);
														DateTime breakExtraHour = new DateTime(2000, 1, 1).AddMinutes(extraMinutes);

														WorkResumeExtraHourDto resume =
															workResumeExtraHourList.FirstOrDefault(x => x.ExtraStart == newMov && x.ExtraEnd == movementDate);

														if (resume is null)
														{
															_logic.CrudService.Add(new WorkResumeExtraHourDto
															{
																IdWorkResume = workResume.IdWorkResume,
																ExtraStart = newMov,
																ExtraEnd = movementDate,
																ExtraHours = breakExtraHour,
																ExtraHoursApproved = extraHoursAproved
															});
														}
														else
														{
															workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
														}

														// como encontramos o atraso da saida para a pausa e ja desconta os minutos entao temos de zerar o valor do "minutos extra" pois esta tudo resolvido
														extraMinutes = 0;
														break;
													}
												}

												// adiciona o resto dos minutos caso tenha (tempo depois da pausa)
												if (nextMovementDate < breakSc.ExitHourDate)
												{
													// Returning before the scheduled break end means the
													// time between the return and the end counts. For
													// example, back at 12:50 with the break ending at
													// 13:00 gives 10.
													int breakExtraHour = (int)(breakSc.ExitHourDate - nextMovementDate).TotalMinutes;

													if (extraMinutes >= breakExtraHour)
													{
														DateTime newMin = new DateTime(2000, 1, 1).AddMinutes(breakExtraHour);

														WorkResumeExtraHourDto resume = workResumeExtraHourList.FirstOrDefault(x =>
															x.ExtraStart == nextMovementDate && x.ExtraEnd == breakSc.ExitHourDate);

														if (resume is null)
														{
															_logic.CrudService.Add(new WorkResumeExtraHourDto
															{
																IdWorkResume = workResume.IdWorkResume,
																ExtraStart = nextMovementDate,
																ExtraEnd = breakSc.ExitHourDate,
																ExtraHours = newMin,
																ExtraHoursApproved = extraHoursAproved
															});
														}
														else
														{
															workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
														}

														// desconta os minutos
														extraMinutes -= breakExtraHour;
													}
													else
													{
														// This partial interval starts at the return and
														// lasts the remaining budget.
														DateTime newMov = nextMovementDate.AddMinutes(extraMinutes);
														DateTime minExtraHour = new DateTime(2000, 1, 1).AddMinutes(extraMinutes);

														WorkResumeExtraHourDto resume =
															workResumeExtraHourList.FirstOrDefault(x => x.ExtraStart == nextMovementDate && x.ExtraEnd == newMov);

														if (resume is null)
														{
															_logic.CrudService.Add(new WorkResumeExtraHourDto
															{
																IdWorkResume = workResume.IdWorkResume,
																ExtraStart = nextMovementDate,
																ExtraEnd = newMov,
																ExtraHours = minExtraHour,
																ExtraHoursApproved = extraHoursAproved
															});
														}
														else
														{
															workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
														}

														// como encontramos o atraso da saida a pausa entao tudo resolvido
														extraMinutes = 0;
														break;
													}
												}
											}
										}

										// Skips the return movement, so it is not examined again
										// as an entry.
										i++;
									}
								}

								// caso não exista mais minutos temos de sair do ciclo
								if (extraMinutes <= 0)
								{
									// Stops the walk as soon as the budget is used up, so later
									// movements create no intervals.
									break;
								}
							}

							// caso ainda continue a existir mais minutos que "sao extra" entao guardamo-los no ultimo movimento do dia
							if (extraMinutes > 0)
							{
								// Whatever the walk could not place becomes a block ending at the
								// last movement of the day. For example, a last movement at 18:00
								// with 25 minutes left gives 17:35–18:00.
								DateTime newMov = lastMovementDate.AddMinutes(-extraMinutes);
								DateTime hour = new DateTime(2000, 1, 1).AddMinutes(extraMinutes);

								WorkResumeExtraHourDto resume =
									workResumeExtraHourList.FirstOrDefault(x => x.ExtraStart == newMov && x.ExtraEnd == lastMovementDate);

								if (resume is null)
								{
									_logic.CrudService.Add(new WorkResumeExtraHourDto
									{
										IdWorkResume = workResume.IdWorkResume,
										ExtraStart = newMov,
										ExtraEnd = lastMovementDate,
										ExtraHours = hour,
										ExtraHoursApproved = extraHoursAproved
									});
								}
								else
								{
									workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
								}
							}
						}

						// Removes existing records that no interval reproduced. If the movement
						// list is null, nothing was kept, so every existing record is deleted.
						foreach (WorkResumeExtraHourDto workResumeExtraHour in workResumeExtraHourList)
						{
							if (!workResumeExtraHourToKeep.Contains(workResumeExtraHour.IdWorkResumeExtraHours))
							{
								_logic.CrudService.Delete<WorkResumeExtraHourDto>(workResumeExtraHour.IdWorkResumeExtraHours);
							}
						}
					}
					else
					{
						// Without a schedule, or on a holiday, only entry movements immediately
						// followed by an exit are counted, in order. Any budget left after the
						// last pair is not recorded.
						if (todayTimeMovementsList != null)
						{
							for (int i = 0; i < todayTimeMovementsList.Count; i++)
							{
								MovementDto movementDto = todayTimeMovementsList[i];
								
								DateTime movementDate = DomainLogicHelper.GetCorrectMovementDate(
									_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, movementDto);

								if (DomainLogicHelper.IsEntryMovement(movementDto.MovimentType, false) && i + 1 < todayTimeMovementsList.Count)
								{
									MovementDto nextDayNovo = todayTimeMovementsList[i + 1];
									
									DateTime nextMovementDate = DomainLogicHelper.GetCorrectMovementDate(
										_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextDayNovo);

									if (DomainLogicHelper.IsExitMovement(nextDayNovo.MovimentType, false))
									{
										// The whole pair counts. For example, 09:00 to 13:00 gives
										// 240.
										int extraHourExit = (int)(nextMovementDate - movementDate).TotalMinutes;

										if (extraMinutes >= extraHourExit)
										{
											DateTime newMov = movementDate;
											DateTime hour = new DateTime(2000, 1, 1).AddMinutes(extraHourExit);

											WorkResumeExtraHourDto resume = workResumeExtraHourList.FirstOrDefault(x =>
												x.ExtraStart == newMov && x.ExtraEnd == nextMovementDate);

											if (resume is null)
											{
												_logic.CrudService.Add(new WorkResumeExtraHourDto
												{
													IdWorkResume = workResume.IdWorkResume,
													ExtraStart = newMov,
													ExtraEnd = nextMovementDate,
													ExtraHours = hour,
													ExtraHoursApproved = extraHoursAproved
												});
											}
											else
											{
												workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
											}

											// desconta os minutos
											extraMinutes -= extraHourExit;
											
										}
										else
										{
											// The partial interval starts at the entry. For
											// example, 09:00 with 30 minutes left gives
											// 09:00–09:30.
											DateTime newMov = movementDate
												.AddMinutes(extraMinutes);
											
											DateTime hour = new DateTime(2000, 1, 1)
												.AddMinutes(extraMinutes);

											WorkResumeExtraHourDto resume = workResumeExtraHourList
												.FirstOrDefault(x => x.ExtraStart == movementDate && x.ExtraEnd == newMov);

											if (resume is null)
											{
												_logic.CrudService.Add(new WorkResumeExtraHourDto
												{
													IdWorkResume = workResume.IdWorkResume,
													ExtraStart = movementDate,
													ExtraEnd = newMov,
													ExtraHours = hour,
													ExtraHoursApproved = extraHoursAproved
												});
											}
											else
											{
												workResumeExtraHourToKeep.Add(resume.IdWorkResumeExtraHours);
											}

											// The budget is not set to zero here. The break alone
											// ends the walk after a partial interval.
											break;
										}
										// Skips the exit that was just paired with this entry.
										i++;
									}
								}

								// caso não exista mais minutos temos de sair do ciclo
								if (extraMinutes <= 0)
								{
									break;
								}
							}
						}

						// Uses the same cleanup as the scheduled path: any existing record whose
						// id was not kept is deleted.
						foreach (WorkResumeExtraHourDto workResumeExtraHour in workResumeExtraHourList)
						{
							if (!workResumeExtraHourToKeep.Contains(workResumeExtraHour.IdWorkResumeExtraHours))
							{
								_logic.CrudService.Delete<WorkResumeExtraHourDto>(workResumeExtraHour.IdWorkResumeExtraHours);
							}
						}
					}
				}
				else if (workResumeExtraHourList.Count > 0)
				{
					// Deletes every record of the resume in one call by matching the IdWorkResume
					// column. The call is skipped when there is nothing to delete.
					_logic.CrudService.DeleteByColumn<WorkResumeExtraHourDto>(workResume.IdWorkResume, "IdWorkResume");
				}
			}
		}

		/// <summary>
		/// Reduces the overtime total by the part of each tolerance window that a movement falls
		/// strictly inside. RemoveToleranceTimeFromExtraHours instead removes whole windows for
		/// movements at or beyond their outer bounds. For example, with an entry window of
		/// 07:45–08:00, a movement at 07:50 takes 10 minutes off. With an exit window of
		/// 17:00–17:15, a movement at 17:10 takes 10 minutes off.
		/// </summary>
		private void ApplyExtraHoursDiscountTolerance(WorkResumeDto workResume, bool halfHoliday, ScheduleDto schedule,
			List<MovementDto> todayTimeMovementsList)
		{
			// só funciona quando temos a flag a true, o funcionario nao é isento e tem horas extra e nao é feriado ou é meio-feriado ou tem horário e esta configurado para tratar feriados como dias normais
			if (!_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod || schedule.Isento ||
			    workResume.ExtraHoursTimeSpan.TotalSeconds == 0 ||
			    (workResume.IsHoliday && !halfHoliday &&
			     (!_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule || !schedule.EmployeeHasSchedule)))
			{
				// Leaves the total unchanged when the flag is off, the schedule is Isento, the
				// total is exactly zero, or it is a full holiday that is not treated as a normal
				// working day.
				return;
			}

			// Without a schedule there are no windows to measure against, so the total stays as it
			// is.
			if (schedule.EmployeeHasSchedule)
			{
				// Every movement is checked, ignored ones included, and each one inside a window
				// subtracts its own share. Two movements inside the entry window both reduce the
				// total.
				foreach (MovementDto movement in todayTimeMovementsList)
				{
					DateTime movementDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, movement);
					
					// apanhar os movimentos que foram feitos dentro dos periodos de tolerancia para nao contar esses minutos como horas extra
					if (schedule.StartEntryHourDate < movementDate && movementDate < schedule.EntryHourDate)
					{
						// The comparisons are strict, so a movement exactly on StartEntryHourDate
						// or EntryHourDate subtracts nothing here.
						workResume.ExtraHoursTimeSpan -= schedule.EntryHourDate - movementDate;
					}

					if (schedule.ExitHourDate < movementDate && movementDate < schedule.StopExitHourDate)
					{
						// Only the minutes past the scheduled exit are removed. For example, a
						// movement at 17:10 against an exit of 17:00 removes 10.
						workResume.ExtraHoursTimeSpan -= movementDate - schedule.ExitHourDate;
					}
				}
			}
		}

		/// <summary>
		/// Takes whole tolerance windows off the overtime total, each window at most once, when a
		/// movement lies at or beyond that window's outer bound.
		/// </summary>
		private void RemoveToleranceTimeFromExtraHours(WorkResumeDto workResume, bool halfHoliday,
			ScheduleDto schedule, List<MovementDto> todayTimeMovementsList)
		{
			// só retira o tempo de tolerancia caso a flag RemoveToleranceTimeFromExtraHours esteja ativa, o funcionario nao seja isento e nao seja feriado, seja meio-feriado ou tenha horário com configuração para tratar feriados como dias normais
			bool canCountTolerance = _logic.Parameters.ParametersDto.RemoveToleranceTimeFromExtraHours && !schedule.Isento &&
			                         (!workResume.IsHoliday || halfHoliday ||
			                          (_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule &&
			                           schedule.EmployeeHasSchedule));

			// Returns without changes when tolerance removal is off, the schedule is Isento, or it
			// is a full holiday that is not treated as a normal working day.
			if (!canCountTolerance)
			{
				return;
			}

			// Only a schedule defines the entry and exit windows, so unscheduled days keep their
			// total.
			if (schedule.EmployeeHasSchedule)
			{
				// removemos as horas extra feitas dentro do periodo de tolerancia da entrada e saida
				if (workResume.ExtraHoursTimeSpan.TotalSeconds > 0)
				{
					// These flags limit each window to a single removal, however many movements
					// fall beyond its bound.
					bool entryToleranceRemoved = false;
					bool exitToleranceRemoved = false;

					foreach (MovementDto movement in todayTimeMovementsList)
					{
						DateTime movementDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, movement);
						
						// The first movement at or before StartEntryHourDate removes the full entry
						// window once. With a 07:45–08:00 window that is 15 minutes.
						if (!entryToleranceRemoved && movementDate <= schedule.StartEntryHourDate)
						{
							entryToleranceRemoved = true;
							// removemos o tempo de tolerancia entre a entrada mais psicologica e a entrada mais real (hora do horario)
							workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Subtract(schedule.EntryHourDate - schedule.StartEntryHourDate);
						}

						// The first movement at or after StopExitHourDate removes the full exit
						// window once. The positive-total check runs once before the loop.
						if (!exitToleranceRemoved && movementDate >= schedule.StopExitHourDate)
						{
							exitToleranceRemoved = true;
							// removemos o tempo de tolerancia entre a saida mais real (hora do horario) e a saida mais psicologica (tolerancia)
							workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Subtract(schedule.StopExitHourDate - schedule.ExitHourDate);
						}
					}
				}
			}
		}
	}
}

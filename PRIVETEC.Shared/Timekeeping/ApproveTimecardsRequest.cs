/*
 * Immutable positional record pairing an optional business identifier with a sequence of optional
 * timecard identifiers.
 */
using System;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Timekeeping
{
    public record ApproveTimecardsRequest(Guid? BusinessPId, IEnumerable<Guid?> TimecardIds);
}

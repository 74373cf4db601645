/*
 * Holds two decimal totals, SumBed and SumBes, each 0 until a caller sets it.
 */
using System;
using System.Web;

namespace BridaRel.DTO
{
    public class ReportDafaterResultManghoolDTO
    {
        private Decimal _SumBed;
        private Decimal _SumBes;

        public Decimal SumBed { get => _SumBed; set => _SumBed = value; }

        public Decimal SumBes { get => _SumBes; set => _SumBes = value; }
    }
}

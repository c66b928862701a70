/*
 * Defines the PostgreSQL context that the repository and the tests open for each operation. It
 * declares seven tables, stores every DateTime as a timestamp column, and names the keys and
 * relationships that conventions cannot infer. Case and CaseHearing each point at Contact more
 * than once, so each foreign key is paired with its own collection on Contact.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace BraroRa.LDMS.Data
{
    /// <summary>
    /// The database context that every repository method opens. The connection string comes from
    /// the environment variable LDMS_CONNECTION, else the database ldms on localhost.
    /// </summary>
    public class LDMSEntities : DbContext
    {
        public virtual DbSet<Login> Logins { get; set; }
        public virtual DbSet<Court> Courts { get; set; }
        public virtual DbSet<Contact> Contacts { get; set; }
        public virtual DbSet<TypeMaster> TypeMasters { get; set; }
        public virtual DbSet<Case> Cases { get; set; }
        public virtual DbSet<CaseHearing> CaseHearings { get; set; }
        public virtual DbSet<ReferenceBook> ReferenceBooks { get; set; }

        /// <summary>
        /// This runs for each new context, so when the test fixture changes LDMS_CONNECTION, every
        /// context created afterwards uses the new value.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseNpgsql(Environment.GetEnvironmentVariable("LDMS_CONNECTION")
                ?? "Host=localhost;Database=ldms;Username=ldms;Password=ldms");
        }

        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            // Callers set local and unspecified times, which timestamptz columns refuse.
            configurationBuilder.Properties<DateTime>().HaveColumnType("timestamp without time zone");
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // RefID matches neither the Id nor the ReferenceBookId key convention, so the key is
            // named here.
            modelBuilder.Entity<ReferenceBook>().HasKey(r => r.RefID);

            modelBuilder.Entity<Case>(c =>
            {
                // With four references to Contact, conventions cannot tell which collection
                // belongs to which key, so each role gets its own inverse, Cases through Cases3.
                c.HasOne(e => e.ContactAdvocate).WithMany(t => t.Cases).HasForeignKey(e => e.AdvocateID);
                c.HasOne(e => e.ContactOppAdvocate).WithMany(t => t.Cases1).HasForeignKey(e => e.OppositionAdvocateID);
                c.HasOne(e => e.ContactOppParty).WithMany(t => t.Cases2).HasForeignKey(e => e.OppositionPartyID);
                c.HasOne(e => e.ContactParty).WithMany(t => t.Cases3).HasForeignKey(e => e.PartyID);
                // Login and TypeMaster hold no collection of cases, so these relationships have no
                // inverse navigation.
                c.HasOne(e => e.Login).WithMany().HasForeignKey(e => e.CreatedBy);
                c.HasOne(e => e.TypeMaster).WithMany().HasForeignKey(e => e.StatusID);
            });

            modelBuilder.Entity<CaseHearing>(h =>
            {
                h.HasOne(e => e.AdvocateContact).WithMany(t => t.CaseHearings).HasForeignKey(e => e.AdvocateID);
                h.HasOne(e => e.OppositionContact).WithMany(t => t.CaseHearings1).HasForeignKey(e => e.OppositionPartyID);
            });
        }
    }
}

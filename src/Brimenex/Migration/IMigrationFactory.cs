/*
 * Contract exposing an IMigration instance through a read-only property.
 */
namespace Brimenex.Migration
{
	public interface IMigrationFactory {
		IMigration Migration { get; }
	}
}

/*
 * Exposes read-only static string properties on FontAwesome. Each getter returns what
 * StringDecoder.Get yields for one fixed integer key. Nothing is cached or stored here, so every
 * read calls StringDecoder.Get again, and any cost or behaviour of that lookup applies on each
 * access. Properties that pass the same key return the same decoded text. Most other keys rise in
 * steps of 6 in declaration order, with a few gaps and a few keys taken from outside that run. The
 * getters hold no state, so they can be read in any order and any number of times.
 */
using SELLAFEN.Protection;
using System.Runtime.CompilerServices;


namespace SELLAFEN.Common
{
	public partial class FontAwesome
	{
		/// <summary>
		/// Every property below follows this pattern: a getter with no backing field that forwards
		/// one literal key to StringDecoder.Get. The key alone decides the returned text, so
		/// renaming a property leaves its value unchanged. Changing a key changes the value even
		/// when the name stays the same.
		/// </summary>
		public static string FaDesktop
		{
			// NoInlining stops the JIT from inlining this getter into its callers. The getter
			// therefore stays a real call with its own stack frame, and the lookup runs inside it
			// rather than at the call site. Every getter in this class carries the same attribute.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The key 7538 opens the run of keys in this class. From here most keys go up by 6
				// per property, for example 7538, 7544, 7550 for the first three.
				return StringDecoder.Get(7538);
			}
		}

		public static string FaDeviantart
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7544);
			}
		}

		public static string FaDiamond
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7550);
			}
		}

		public static string FaDigg
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7556);
			}
		}

		public static string FaDollar
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7562);
			}
		}

		public static string FaDotCircleO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7568);
			}
		}

		public static string FaDownload
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7574);
			}
		}

		public static string FaDribbble
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7580);
			}
		}

		public static string FaDriversLicense
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7586);
			}
		}

		public static string FaDriversLicenseO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7592);
			}
		}

		public static string FaDropbox
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7598);
			}
		}

		public static string FaDrupal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7604);
			}
		}

		public static string FaEdge
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7610);
			}
		}

		public static string FaEdit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7616);
			}
		}

		public static string FaEercast
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7622);
			}
		}

		public static string FaEject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7628);
			}
		}

		public static string FaEllipsisH
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7634);
			}
		}

		public static string FaEllipsisV
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7640);
			}
		}

		/// <summary>
		/// The key 7646 is also passed by FaGe further down. Changing it here without changing it
		/// there would make two properties that currently return the same text differ.
		/// </summary>
		public static string FaEmpire
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7646);
			}
		}

		public static string FaEnvelope
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7652);
			}
		}

		public static string FaEnvelopeO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7658);
			}
		}

		public static string FaEnvelopeOpen
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7664);
			}
		}

		public static string FaEnvelopeOpenO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7670);
			}
		}

		public static string FaEnvelopeSquare
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7676);
			}
		}

		public static string FaEnvira
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7682);
			}
		}

		public static string FaEraser
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7688);
			}
		}

		public static string FaEtsy
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7694);
			}
		}

		/// <summary>
		/// FaEur and FaEuro both pass 7700 and so return the same decoded string. The run does not
		/// advance between them: the next new key, 7706, belongs to FaExchange.
		/// </summary>
		public static string FaEur
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7700);
			}
		}

		/// <summary>
		/// This is a second name for the same key as FaEur. Keep the two keys equal if either one
		/// is edited.
		/// </summary>
		public static string FaEuro
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7700);
			}
		}

		public static string FaExchange
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7706);
			}
		}

		/// <summary>
		/// The step after this key is 8 (7712 to 7720), not 6. A new key therefore cannot be
		/// derived by adding 6 to its neighbour; it has to match what StringDecoder.Get actually
		/// holds.
		/// </summary>
		public static string FaExclamation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7712);
			}
		}

		public static string FaExclamationCircle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7720);
			}
		}

		public static string FaExclamationTriangle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7726);
			}
		}

		public static string FaExpand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7732);
			}
		}

		public static string FaExpeditedssl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7738);
			}
		}

		public static string FaExternalLink
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7744);
			}
		}

		public static string FaExternalLinkSquare
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7750);
			}
		}

		public static string FaEye
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7756);
			}
		}

		public static string FaEyeSlash
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7762);
			}
		}

		public static string FaEyedropper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7768);
			}
		}

		/// <summary>
		/// The key 7774 is shared with FaFontAwesome. Both read the same entry, so editing one key
		/// alone splits them.
		/// </summary>
		public static string FaFa
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7774);
			}
		}

		/// <summary>
		/// FaFacebook and FaFacebookF both pass 7780. The run then resumes at 7786 with
		/// FaFacebookOfficial.
		/// </summary>
		public static string FaFacebook
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7780);
			}
		}

		public static string FaFacebookF
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7780);
			}
		}

		public static string FaFacebookOfficial
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7786);
			}
		}

		public static string FaFacebookSquare
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7792);
			}
		}

		public static string FaFastBackward
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7798);
			}
		}

		public static string FaFastForward
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7804);
			}
		}

		public static string FaFax
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7810);
			}
		}

		public static string FaFeed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7816);
			}
		}

		public static string FaFemale
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7822);
			}
		}

		public static string FaFighterJet
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7828);
			}
		}

		public static string FaFile
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7834);
			}
		}

		/// <summary>
		/// The key 7840 is reused by FaFileZipO. Both properties return the same text for as long
		/// as their keys match.
		/// </summary>
		public static string FaFileArchiveO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7840);
			}
		}

		/// <summary>
		/// The key 7846 is reused later by FaFileSoundO.
		/// </summary>
		public static string FaFileAudioO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7846);
			}
		}

		public static string FaFileCodeO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7852);
			}
		}

		public static string FaFileExcelO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7858);
			}
		}

		/// <summary>
		/// The key 7864 is passed by three properties here: FaFileImageO, FaFilePhotoO and
		/// FaFilePictureO. All three yield one decoded string.
		/// </summary>
		public static string FaFileImageO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7864);
			}
		}

		/// <summary>
		/// The key 7870 is reused later by FaFileVideoO.
		/// </summary>
		public static string FaFileMovieO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7870);
			}
		}

		public static string FaFileO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7876);
			}
		}

		public static string FaFilePdfO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7882);
			}
		}

		/// <summary>
		/// This reuses 7864 from FaFileImageO instead of taking a new key, so the run skips from
		/// 7882 (FaFilePdfO) to 7888 (FaFilePowerPointO).
		/// </summary>
		public static string FaFilePhotoO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7864);
			}
		}

		public static string FaFilePictureO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7864);
			}
		}

		public static string FaFilePowerPointO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7888);
			}
		}

		/// <summary>
		/// This reuses 7846 from FaFileAudioO rather than continuing the run.
		/// </summary>
		public static string FaFileSoundO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7846);
			}
		}

		public static string FaFileText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7894);
			}
		}

		public static string FaFileTextO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7900);
			}
		}

		/// <summary>
		/// This reuses 7870 from FaFileMovieO.
		/// </summary>
		public static string FaFileVideoO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7870);
			}
		}

		public static string FaFileWordO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7906);
			}
		}

		/// <summary>
		/// This reuses 7840 from FaFileArchiveO.
		/// </summary>
		public static string FaFileZipO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7840);
			}
		}

		/// <summary>
		/// The key 7430 lies below the ascending run used in this class. The value depends only on
		/// that key, not on where the property sits in the list.
		/// </summary>
		public static string FaFilesO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7430);
			}
		}

		public static string FaFilm
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7912);
			}
		}

		public static string FaFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7918);
			}
		}

		public static string FaFire
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7924);
			}
		}

		public static string FaFireExtinguisher
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7930);
			}
		}

		public static string FaFirefox
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7936);
			}
		}

		public static string FaFirstOrder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7942);
			}
		}

		public static string FaFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7948);
			}
		}

		public static string FaFlagCheckered
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7954);
			}
		}

		public static string FaFlagO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7960);
			}
		}

		/// <summary>
		/// The key 6884 is another key outside this class's ascending run. The next property,
		/// FaFlask, resumes the run at 7966.
		/// </summary>
		public static string FaFlash
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(6884);
			}
		}

		public static string FaFlask
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7966);
			}
		}

		public static string FaFlickr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7972);
			}
		}

		public static string FaFloppyO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7978);
			}
		}

		public static string FaFolder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7984);
			}
		}

		public static string FaFolderO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7990);
			}
		}

		public static string FaFolderOpen
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7996);
			}
		}

		public static string FaFolderOpenO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8002);
			}
		}

		public static string FaFont
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8008);
			}
		}

		/// <summary>
		/// This passes 7774, the same key as FaFa. Both properties return one decoded string.
		/// </summary>
		public static string FaFontAwesome
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7774);
			}
		}

		public static string FaFonticons
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8014);
			}
		}

		public static string FaFortAwesome
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8020);
			}
		}

		public static string FaForumbee
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8026);
			}
		}

		public static string FaForward
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8032);
			}
		}

		public static string FaFoursquare
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8038);
			}
		}

		public static string FaFreeCodeCamp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8044);
			}
		}

		public static string FaFrownO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8050);
			}
		}

		public static string FaFutbolO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8056);
			}
		}

		public static string FaGamepad
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8062);
			}
		}

		public static string FaGavel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8068);
			}
		}

		/// <summary>
		/// The key 8074 is the highest key passed in this class. The two properties after it reuse
		/// lower keys.
		/// </summary>
		public static string FaGbp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(8074);
			}
		}

		/// <summary>
		/// This passes 7646, the key FaEmpire uses, so it returns the same text as FaEmpire.
		/// </summary>
		public static string FaGe
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7646);
			}
		}

		/// <summary>
		/// The key 7352 also falls outside the run that the rest of this class follows.
		/// </summary>
		public static string FaGear
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringDecoder.Get(7352);
			}
		}
	}
}

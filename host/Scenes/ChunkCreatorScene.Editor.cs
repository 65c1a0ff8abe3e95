using JsonFx.Json;
using UnityEngine;

namespace Host
{
	// The chunk editor's objects: the pattern editor (a 3 x 3 grid of pattern sections, one for
	// each direction of a visitor's area of effect, and a palette of the area-of-effect kinds with
	// an overlay on the chosen one).
	//
	//   ChunkCreator                       ChunkCreatorBehaviour
	//     VisitorEditor                    VisitorEditorBehaviour
	//       VisitorPatternEditor           VisitorPatternEditorBehaviour
	//         PatternContainer             PatternContainerBehaviour
	//           Section0..Section8         PatternSectionBehaviour (index), collider
	//         Pallette                     PatternPalletteBehaviour
	//           Button0..ButtonN           PatternEditorPalletteButtonBehaviour (effectID), collider
	//           Overlay                    the chosen entry's marker
		public static partial class ChunkCreatorScene
	{
		// The area-of-effect kinds, in id order (the palette indexes its buttons by effect id).
		const string AreaOfEffectsAsset = "JSONAssets/visitors/areaOfEffects";

		const float SectionSize = 150;
		const float ButtonSize = 150;

		static partial void BuildChunkCreator()
		{
			Shared.MainCamera();
			AreaOfEffect[] effects = ((VisitorsVO)new JsonReader(((TextAsset)Resources.Load(AreaOfEffectsAsset)).text).Deserialize(typeof(VisitorsVO))).areaofeffects;

			GameObject root = Make.Obj("ChunkCreator");
			root.AddComponent<ChunkCreatorBehaviour>();
			GameObject visitorEditor = Make.Obj("VisitorEditor", root);
			visitorEditor.AddComponent<VisitorEditorBehaviour>();
			GameObject patternEditor = Make.Obj("VisitorPatternEditor", visitorEditor, Shared.ResolutionWidth / 2f, 0, 0);
			patternEditor.AddComponent<VisitorPatternEditorBehaviour>();

			// The sections, row by row from the top left, the middle one the visitor itself.
			GameObject container = Make.Obj("PatternContainer", patternEditor, 0, 1000, 0);
			PatternContainerBehaviour pattern = container.AddComponent<PatternContainerBehaviour>();
			pattern.areaofeffects = effects;
			pattern.patternSprites = new GameObject[9];
			for(int i = 0; i < 9; i++)
			{
				tk2dSprite sprite = Make.Sprite("Section" + i, container, i == (int)VisitorManager.EFFECT_DIRECTIONS.MIDDLE ? "TileEffectCenter" : "TileEffectNone", (i % 3 - 1) * SectionSize, -(i / 3 - 1) * SectionSize, 0);
				Make.Box(sprite.gameObject, SectionSize, SectionSize);
				sprite.gameObject.AddComponent<PatternSectionBehaviour>().index = i;
				pattern.patternSprites[i] = sprite.gameObject;
			}

			// The palette: a row of buttons, one an effect, in id order; the overlay starts on the
			// first, a little in front of it.
			GameObject palletteObject = Make.Obj("Pallette", patternEditor, 0, 500, 0);
			PatternPalletteBehaviour pallette = palletteObject.AddComponent<PatternPalletteBehaviour>();
			pallette.palletteButtons = new GameObject[effects.Length];
			float left = -(effects.Length - 1) * ButtonSize / 2f;
			for(int i = 0; i < effects.Length; i++)
			{
				tk2dSprite sprite = Make.Sprite("Button" + i, palletteObject, "PalletteButton", left + i * ButtonSize, 0, 0);
				Make.Box(sprite.gameObject, ButtonSize, ButtonSize);
				PatternEditorPalletteButtonBehaviour button = sprite.gameObject.AddComponent<PatternEditorPalletteButtonBehaviour>();
				button.effectID = effects[i].id;
				button.clipName = effects[i].clip;
				pallette.palletteButtons[i] = sprite.gameObject;
			}
			pallette.palletteOverlay = Make.Sprite("Overlay", palletteObject, "PalletteOverlay", left, 0, -1).gameObject;

		}
	}
}

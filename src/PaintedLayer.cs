using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws filled pieces as children of slot objects, where each child is one combined mesh of many
/// fill meshes. mPiecesInGameObjects lists the pieces already combined, so most rebuilds add only
/// newly filled pieces.
/// </summary>
public class PaintedLayer : Layer
{
    GameObject[]		m_PaintedGO;

    List<int>			mPiecestoAdd;
    List<int>			mPiecesInGameObjects;

    Mesh[]              mCombine;
    /// <summary>
    /// The capacity of mCombine, the meshes gathered for one combined child.
    /// </summary>
    const int			MAX_NUMBER_GAMEOBJECTS	= 500;

	//------------------------------------------------------------------
	public override void Awake()
	{
		base.Awake();
		m_LayerName				= "Painted";
	}
    //------------------------------------------------------------------
	public override void Start () 
    {
        base.Start();
        mPiecesInGameObjects	= new List<int>();
		mPiecestoAdd			= new List<int>();
		mCombine				= new Mesh[MAX_NUMBER_GAMEOBJECTS];        
    }
    //------------------------------------------------------------------
    public override void Reset()
    {
        base.Reset();
        if(m_PaintedGO != null)
        {
            // Assumes all 16 slot objects exist, as UpdateLayerContents creates them together.
            for(int i = 0; i < MaterialController.NUM_MATERIAL_SLOTS; i++)
            {
                foreach (Transform child in m_PaintedGO[i].transform) {
                    Destroy(child.GetComponent<MeshFilter>().sharedMesh);
                    Destroy(child.GetComponent<Renderer>().sharedMaterial);
                    Destroy(child.gameObject);
                }
                Destroy(m_PaintedGO[i]);
            }
            m_PaintedGO = null;
        }
    }
    //------------------------------------------------------------------
	public override void CreateMesh()
	{
        // Only slot 0 is built, and its child meshes take slot 0's material.
        for ( int i=0; i < 1; i++ )
		{
			GameObject go			= m_PaintedGO[i];

			mPiecestoAdd.Clear();

			bool bDestroyOldObject	= false;

			// Past 250 children, everything is rebuilt from scratch rather than appended.
			if ( go.transform.childCount > 250 )	// 1 painted mesh gameobject per hard limit of 250 children.
				bDestroyOldObject		= true;
			
			else if ( m_Settings.GetProgramGameMode() == (int)Game.GameMode.CreativePaint )	// If we're in freeplay then destroy all children objects before proceeding.
				bDestroyOldObject 		= true;

			else			// If we're in game/painter mode...
			{
				int iPrimitivesToAdd	= 0;

				for ( int j=0; j < m_Pieces.Count; j++ )
				{
					Piece piece			= m_Pieces[j];

					if ( piece.m_State == Piece.PieceState.DoneFilling || piece.m_State == Piece.PieceState.Filled )	// This piece NEEDS to be added to a child
					{
						if ( mPiecesInGameObjects.IndexOf(j) < 0 )	// If this piece doesn't reside in a child gameobject yet, it needs to be added.
						{
							mPiecestoAdd.Add(j);
							iPrimitivesToAdd	+= piece.m_RegionPrimitiveSet.m_Primitives.Count;
						}
					}
					else 						// This piece SHOULDN'T be added to a child
					{
						// A piece cannot be taken back out of a combined mesh, so a combined piece
						// that is no longer filled forces a full rebuild.
						if ( mPiecesInGameObjects.Contains(j) )	//	If although it shouldn't be added, it's already in a child, fully destroy all child objects.
						{
							bDestroyOldObject = true;
							break;
						}
					}
				}

				if ( iPrimitivesToAdd + go.transform.childCount > 250 )	// If adding these would exceed 250 children, then destroy all child objects.
				{
					bDestroyOldObject = true;
				}
			}

			if ( bDestroyOldObject )	// Destroy all child objects.
			{
				foreach (Transform child in go.transform) {
					Destroy(child.GetComponent<MeshFilter>().sharedMesh);
					Destroy(child.GetComponent<Renderer>().sharedMaterial);
					Destroy(child.gameObject);
				}

				// A full rebuild considers every piece, and the loop below skips the unfilled
				// ones.
				mPiecestoAdd.Clear();
				for ( int j=0; j < m_Pieces.Count; j++ )
					mPiecestoAdd.Add(j);
				mPiecesInGameObjects.Clear();
			}

			int mCombineVertCount	= 0;
			int mCombineCount		= 0;
			for ( int j=0; j < mPiecestoAdd.Count; j++ )
			{
				Piece piece			= m_Pieces[ mPiecestoAdd[j] ];

				if ( piece.m_State != Piece.PieceState.DoneFilling && piece.m_State != Piece.PieceState.Filled )
					continue;

				mPiecesInGameObjects.Add( mPiecestoAdd[j] );

				List<Mesh> meshes = CreateFilledMeshes( piece, Primitive.ePrimitiveCoverage.WHOLE_PIECE );

				foreach ( Mesh mesh in meshes )
				{
					// The batch is flushed before it would pass MAX_VERTICES_IN_MESH or hold more
					// than MAX_NUMBER_GAMEOBJECTS meshes, so no child exceeds either.
					if ( mCombineVertCount + mesh.vertexCount > MAX_VERTICES_IN_MESH || mCombineCount == MAX_NUMBER_GAMEOBJECTS )
					{
						CreatePaintedMeshChild( go, i, mCombine, mCombineCount );

						mCombineVertCount = 0;
						mCombineCount = 0;
					}

					mCombine[mCombineCount++]	= mesh;
					mCombineVertCount			+= mesh.vertexCount;
				}

				// Once its mesh is combined, a DoneFilling piece becomes Filled.
				piece.m_State				= Piece.PieceState.Filled;
			}

			if ( mCombineVertCount > 0 )
			{
				CreatePaintedMeshChild( go, i, mCombine, mCombineCount );

				mCombineVertCount				= 0;
				mCombineCount					= 0;
			}
		}
	}
	//-------------------------------------------------------------------------
	void CreatePaintedMeshChild( GameObject go, int slot, Mesh[] combine, int count )
	{
		GameObject meshGO						= new GameObject(go.name);
		meshGO.transform.parent					= go.transform;

		meshGO.AddComponent<MeshFilter>();
		MeshFilter mfilter						= (MeshFilter)meshGO.GetComponent(typeof(MeshFilter));
		mfilter.mesh							= new Mesh();

		CombineInstance[] instances		= new CombineInstance[count];
		for ( int i=0; i < count; i++ )
			instances[i].mesh = combine[i];

		// With mergeSubMeshes true and useMatrices false, the result has one submesh and the
		// source vertices are used untransformed.
		mfilter.mesh.CombineMeshes( instances, true, false );
		// The fill meshes are copied into the combined one, so they go now.
		for ( int i=0; i < count; i++ )
			Destroy( combine[i] );

		meshGO.AddComponent<MeshRenderer>();
		MeshRenderer mr							= (MeshRenderer)meshGO.GetComponent(typeof(MeshRenderer));
		// Each child gets its own copy of the slot material; the material copied from goes.
		Material slotMaterial					= m_MaterialController.m_Materials[slot].GetUnityMaterial();
		mr.GetComponent<Renderer>().material	= new Material( slotMaterial );
		Destroy( slotMaterial );
     }
    //------------------------------------------------------------------
	public override void UpdateLayerContents()
	{
        // The 16 slot objects are created together on the first update, parented under the layer's
        // object.
        if(m_PaintedGO == null)
        {
            m_PaintedGO = new GameObject[MaterialController.NUM_MATERIAL_SLOTS];
            for(int i = 0; i < MaterialController.NUM_MATERIAL_SLOTS; i++)
            {
                m_PaintedGO[i] = new GameObject("Painted" + i.ToString());
                m_PaintedGO[i].transform.parent = m_GO.transform;
            }
        }
		base.UpdateLayerContents();
	}
}

/*
 * Keeps one child object per piece being filled, named after that piece's index in m_Pieces.
 * CreateMesh adds a filling mesh for ReadyToFill pieces and removes it for Unfilled ones.
 * UpdateLayerContents maps each child back to its piece by name, animates its filling material for
 * five seconds, then marks it DoneFilling. It also destroys the children of Filled pieces.
 */
using System;
using UnityEngine;

public class FillingLayer : Layer
{
	GameObject[]	m_PaintedGO;
	
	public override void Awake()
	{
		Start();
		
		m_LayerName = "Filling";
	}
	
    public override void CreateMesh()
    {
		if( m_GO == null )
			return;
		
		// go through all the pieces that are ready to be filled and create mesh for them
		for( int i = 0; i < m_Pieces.Count; ++i )
		{
			if( m_Pieces[i].m_State == Piece.PieceState.ReadyToFill  )
			{
				// create new filling mesh for filling
				AddFilledMeshToGameObject (m_Pieces[i], m_GO, false, i.ToString());           
				// Moving to Filling stops the next CreateMesh from adding a second mesh for the
				// same piece.
				m_Pieces[i].m_State = Piece.PieceState.Filling;
			}
			else if (m_Pieces[i].m_State == Piece.PieceState.Unfilled)
			{
				// Pieces back in the Unfilled state lose their filling mesh, found by its index
				// name.
				foreach(Transform t in m_GO.transform)
				{
					if( t.name == i.ToString() )
					{
						GameObject.Destroy(t.GetComponent<MeshFilter>().sharedMesh);
						GameObject.Destroy(t.GetComponent<Renderer>().sharedMaterial);
						GameObject.Destroy(t.gameObject);
					}
				}
			}
		}
    }
	
	public override void UpdateLayerContents()
	{
		base.UpdateLayerContents();
		if( m_GO == null ) return;
		
		for(int i = 0; i < m_GO.transform.childCount; ++i)
		{
			Transform child = m_GO.transform.GetChild(i);
			// Relies on the child names set in CreateMesh; a name that isn't a number throws.
			int indexInPieceList = System.Convert.ToInt16(child.name);
			Piece p = m_Pieces[indexInPieceList];
			
			switch( p.m_State )
			{
				case Piece.PieceState.Filling:
				
				// m_PickData.z is used as a start time: picked at 10 s, at 12.5 s dt is 2.5 and
				// the material still animates; from 15 s the piece turns DoneFilling.
				float dt = Time.time - p.m_PickData.z;
				if( dt < 5.0f )
				{
					MeshRenderer mr = (MeshRenderer) child.gameObject.GetComponent(typeof(MeshRenderer));
					mr.GetComponent<Renderer>().enabled = true;
					
					Pattern.Instance.m_MaterialController.m_Materials[p.m_MaterialSlot].SetFillingMaterialParameters(mr.GetComponent<Renderer>().material, p.m_PickData);
				}
				else
				{
					p.m_State = Piece.PieceState.DoneFilling;
					Pattern.Instance.m_PatternLayers.m_Layers[5].m_bUpdateMesh = true;
				}
				break;
			
				case Piece.PieceState.Filled:
				// Mesh and material are destroyed explicitly, since destroying the GameObject does
				// not free them.
				GameObject.Destroy(child.GetComponent<MeshFilter>().sharedMesh);
				GameObject.Destroy(child.GetComponent<Renderer>().sharedMaterial);
				GameObject.Destroy(child.gameObject);
				break;
			}
		}
	}
} 

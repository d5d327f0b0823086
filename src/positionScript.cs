/*
 * Works out the squares one board piece may move to on a 2-unit grid, and reports to the shared
 * _newInput object whether the ball lies on one of them. PieceTapWhite and PieceTapBlack read the
 * piece's current local x and z and build candidate squares for the pattern chosen by pieceType.
 * They keep the candidates that no piece in the same side's list occupies and that fall inside
 * that side's half of the board, and store them in pieceMoveSquares. They then set
 * _newInput.canHit when the ball's x and z equal a kept square. Start must run before either tap
 * method or ResetPiece, because all three use the transform it caches.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each piece object carries its own instance. The move list it builds is public and stays
/// unchanged until the next tap call on the same piece rebuilds it.
/// </summary>
public class positionScript : MonoBehaviour
{
    /// <summary>
    /// Shared object that this class reads (whiteList, blackList, _ballTrans) and writes (canHit).
    /// Both tap methods dereference it without a null check, so it has to be assigned before any
    /// tap.
    /// </summary>
    public newInput _newInput;
    /// <summary>
    /// Holds the piece's board coordinates from the last tap: x is the local x, and y holds the
    /// local z, not the height. Both tap methods overwrite it on entry, so outside a tap call it
    /// can be stale.
    /// </summary>
    public Vector2 pos;
    /// <summary>
    /// Chooses the movement pattern in both tap methods, from 0 to 5. Any other value matches no
    /// branch, so pieceMoveSquares stays empty and canHit stays false after the tap.
    /// </summary>
    public int pieceType;

    /// <summary>
    /// Used as the y of every candidate square. Every occupancy, bounds and ball test compares only
    /// x and z, so this value never affects which squares are kept; it only sets the height stored
    /// in pieceMoveSquares.
    /// </summary>
    private float squareHeight = 1.05f;
    /// <summary>
    /// Cached in Start. ResetPiece and both tap methods dereference it, so calling them before
    /// Start has run throws.
    /// </summary>
    private Transform _thisTrans;
    /// <summary>
    /// Scratch flag that is shared across every candidate check. It is reset to true before each
    /// candidate, so one blocked square does not carry over to the next.
    /// </summary>
    private bool canAdd;
    /// <summary>
    /// Local position captured once in Start. ResetPiece targets it no matter how far the piece has
    /// moved since.
    /// </summary>
    private Vector3 startPos;
    /// <summary>
    /// Scratch list holding one batch of candidates, either a whole fixed pattern or a single ray.
    /// It is cleared between rays so that each ray's loop sees only its own squares.
    /// </summary>
    private List<Vector3> possMoveSquares = new List<Vector3>();
    /// <summary>
    /// Result of the last tap: squares that passed the occupancy and half-board checks, in the
    /// order they were generated. It is cleared at the start of each tap, so results never pile up
    /// across taps.
    /// </summary>
    public List<Vector3> pieceMoveSquares = new List<Vector3>();

    /// <summary>
    /// Unity calls this before the first frame update. Nothing else in this class sets _thisTrans
    /// or startPos.
    /// </summary>
    void Start()
    {
        _thisTrans = transform;
        // Because this is read in Start, the reset target is the piece's placement when the scene
        // starts, not where it was when it was last tapped.
        startPos = _thisTrans.localPosition;
    }

    /// <summary>
    /// Sends the piece back to the position recorded in Start. It reads no board state and does not
    /// touch pieceMoveSquares or canHit.
    /// </summary>
    public void ResetPiece()
    {
        // Hands 0.5f and the cached start position to the localPositionTo extension. How the piece
        // gets there is up to that extension.
        _thisTrans.localPositionTo(0.5f, startPos);
    }

    /// <summary>
    /// Move search for a piece on the white side. Only pieces in _newInput.whiteList block a
    /// square, and kept squares must lie in the half where z runs from -7 to -1. The method ends by
    /// setting canHit according to whether the ball sits on a kept square.
    /// </summary>
    public void PieceTapWhite()
    {
        // Takes x and z from the local position, so the later comparisons hold only if the pieces
        // and the ball are measured in the same parent space.
        pos = new Vector2(_thisTrans.localPosition.x, _thisTrans.localPosition.z);

        // Both lists and canHit are reset before any branch runs. If canHit were not reset, a true
        // left over from an earlier tap would survive a tap that finds no square under the ball.
        pieceMoveSquares.Clear();
        possMoveSquares.Clear();
        _newInput.canHit = false;

        // Four fixed forward offsets along +z: one step, two steps and the two forward diagonals.
        // Example: from (1,-5) the candidates are (1,-3), (1,-1), (3,-3) and (-1,-3), all inside
        // the white half. From (1,-1) every candidate has z = 1 and fails the bounds test.
        if (pieceType == 0)
        {
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y + 2f));

            // Inside this loop the name pos refers to the candidate Vector3, which hides the
            // field, so pos.z is the candidate's z. Once the loop ends, pos again means the field.
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                // Only the same side's pieces are checked. A square occupied by any other object
                // is still kept by this test.
                foreach (GameObject z in _newInput.whiteList)
                {
                    // Exact float equality: a candidate matches a piece only when both coordinates
                    // are identical. A piece that is even slightly off its grid value blocks
                    // nothing.
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                // Candidates here are tested one by one, with no break, so the two-step square
                // (1,-1) from (1,-5) is kept even when (1,-3) is occupied by a white piece.
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
            }

            // Scans every kept square for the ball's x and z; the ball's height is ignored.
            // Several matches do no harm because the flag is only ever set to true here.
            foreach (Vector3 po in pieceMoveSquares)
            {
                if (_newInput._ballTrans.localPosition.x == po.x
                    && _newInput._ballTrans.localPosition.z == po.z)
                {
                    _newInput.canHit = true;
                }
            }
        }
        else if (pieceType == 1)
        {
            // Straight rays in four directions. Each ray stops at its first rejected square,
            // whether that square is blocked or out of bounds. The z rays reach three steps (6
            // units) because the white half spans only four z values, -7 to -1.
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 6f));

            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    // Ends the ray at the first rejected square, so nothing beyond a blocking own
                    // piece or the board edge is added. Example: from (-3,-7), with a white piece
                    // at (-3,-3), the +z ray keeps (-3,-5) and then stops, and (-3,-1) is never
                    // tested.
                    break;
                }
            }
            // Clears the previous ray's candidates. Without this, the next loop would run over the
            // earlier ray first and could stop on it.
            possMoveSquares.Clear();
            // After the loop, pos is the field again, so pos.y here is the piece's own z and not
            // the last candidate's. Example: from (-7,-3), the -z ray keeps (-7,-5) and (-7,-7),
            // then (-7,-9) fails the bounds test and ends the ray.
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            // Seven steps of 2 units cover 14 units, the full width from x = -7 to x = 7. From
            // (-7,-3), all seven squares up to (7,-3) can be kept if no white piece is in the way.
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 6f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 8f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 10f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 12f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 14f, squareHeight, pos.y));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            // Mirror of the +x ray. From (-7,-3) the first square (-9,-3) is out of bounds, so the
            // ray ends at once and adds nothing.
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 6f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 8f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 10f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 12f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 14f, squareHeight, pos.y));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }

            // Same ball test as for the other patterns, run once after all four rays so that it
            // sees the complete list.
            foreach (Vector3 pos in pieceMoveSquares)
            {
                if (_newInput._ballTrans.localPosition.x == pos.x
                    && _newInput._ballTrans.localPosition.z == pos.z)
                {
                    _newInput.canHit = true;
                }
            }
        }
        else if (pieceType == 2)
        {
            // The eight L-shaped offsets: 2 units one way and 4 the other. They are fixed jumps,
            // so pieces on the squares between do not matter.
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y - 2f));

            // No break here, because one rejected offset says nothing about the others. Example:
            // from (-5,-7), only (-3,-3), (-7,-3) and (-1,-5) pass the bounds test, and any of
            // them held by a white piece is dropped.
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
            }

            // canHit becomes true only when the ball sits exactly on one of the surviving jump
            // targets.
            foreach (Vector3 pos in pieceMoveSquares)
            {
                if (_newInput._ballTrans.localPosition.x == pos.x
                    && _newInput._ballTrans.localPosition.z == pos.z)
                {
                    _newInput.canHit = true;
                }
            }
        }
        else if (pieceType == 3)
        {
            // Diagonal rays, three steps each, tested in the order +x+z, -x+z, +x-z, -x-z. Three
            // steps are enough because no diagonal inside the four-row white half can be longer.
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x + 6f, squareHeight, pos.y + 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    // Stops this diagonal at the first failure. Example: from (1,-5), the +x+z ray
                    // keeps (3,-3) and (5,-1), then (7,1) is out of the white half and ends it.
                    break;
                }
            }
            possMoveSquares.Clear();
            // Up-left diagonal. From (1,-5) it yields (-1,-3) and (-3,-1), then stops at (-5,1).
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x - 6f, squareHeight, pos.y + 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            // Down-right diagonal. From (1,-5) it yields (3,-7), then stops at (5,-9), which is
            // below z = -7.
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x + 6f, squareHeight, pos.y - 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            // Last diagonal; from (1,-5) it yields (-1,-7) and then stops. The field pos is read
            // for the base, so every ray starts from the piece and not from where the earlier ray
            // ended.
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x - 6f, squareHeight, pos.y - 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }

            // Checked after all four diagonals have filled the list, so a ball on any of them
            // enables the hit.
            foreach (Vector3 pos in pieceMoveSquares)
            {
                if (_newInput._ballTrans.localPosition.x == pos.x
                    && _newInput._ballTrans.localPosition.z == pos.z)
                {
                    _newInput.canHit = true;
                }
            }
        }
        else if (pieceType == 4)
        {
            // Union of the pattern-3 diagonals and the pattern-1 straight rays: eight rays in all,
            // each cut off at its first blocked or out-of-bounds square. The diagonal rays come
            // first in the result list.
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x + 6f, squareHeight, pos.y + 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x - 6f, squareHeight, pos.y + 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x + 6f, squareHeight, pos.y - 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x - 6f, squareHeight, pos.y - 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            // Start of the straight rays for this pattern. As before, the z rays are three steps
            // long to match the four-row half.
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            // Horizontal ray of up to seven steps. It is the only direction long enough to cross
            // from one side edge to the other.
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 6f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 8f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 10f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 12f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 14f, squareHeight, pos.y));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 6f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 8f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 10f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 12f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 14f, squareHeight, pos.y));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }

            // Runs once over the combined eight-ray list.
            foreach (Vector3 pos in pieceMoveSquares)
            {
                if (_newInput._ballTrans.localPosition.x == pos.x
                    && _newInput._ballTrans.localPosition.z == pos.z)
                {
                    _newInput.canHit = true;
                }
            }
        }
        else if (pieceType == 5)
        {
            // One step in each of the eight neighbouring directions, with no rays. Example: from
            // (7,-1), only (7,-3), (5,-1) and (5,-3) stay inside the white half.
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y + 2f));
            // Each neighbour is tested on its own, so a blocked neighbour does not hide the
            // others.
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;

                foreach (GameObject z in _newInput.whiteList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                // Same white-half bounds as every other branch in this method. A king-style step
                // toward z = 1 is rejected even next to the middle of the board.
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= -1f && pos.z >= -7f)
                {
                    pieceMoveSquares.Add(pos);
                }
            }

            // Sets canHit when the ball is one step away in any direction and that square passed
            // both checks.
            foreach (Vector3 pos in pieceMoveSquares)
            {
                if (_newInput._ballTrans.localPosition.x == pos.x
                    && _newInput._ballTrans.localPosition.z == pos.z)
                {
                    _newInput.canHit = true;
                }
            }
        }
    }

    /// <summary>
    /// Move search for a piece on the black side. It uses the same patterns as PieceTapWhite, with
    /// two differences: blocking is checked against _newInput.blackList, and kept squares must lie
    /// where z runs from 1 to 7. Only the one-step pattern 0 changes direction and moves along -z.
    /// </summary>
    public void PieceTapBlack()
    {
        // Same mapping as the white version: local x goes into pos.x and local z into pos.y.
        pos = new Vector2(_thisTrans.localPosition.x, _thisTrans.localPosition.z);

        pieceMoveSquares.Clear();
        possMoveSquares.Clear();
        // Reset here for the same reason as in the white method. Only the ball test at the end of
        // the matching branch sets it again.
        _newInput.canHit = false;
        
        if (pieceType == 0)
        {
            // Mirror of the white forward pattern along -z. Example: from (3,5) the candidates are
            // (3,3), (3,1), (5,3) and (1,3), all inside the black half. From (3,1) all four fall
            // below z = 1.
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y - 2f));

            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                // The blockers are the black list. White pieces do not stop any black candidate in
                // this method.
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                // Black half: x from -7 to 7, z from 1 to 7. Candidates with z of -1 or lower are
                // dropped, so black moves never reach the white half.
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
            }

            // Compares the ball's local x and z with the black pawn's kept squares. A single match
            // is enough.
            foreach (Vector3 pos in pieceMoveSquares)
            {
                if (_newInput._ballTrans.localPosition.x == pos.x
                    && _newInput._ballTrans.localPosition.z == pos.z)
                {
                    _newInput.canHit = true;
                }
            }
        }
        else if (pieceType == 1)
        {
            // Straight rays from the black side, +z first. Example: from (-1,3) the +z ray keeps
            // (-1,5) and (-1,7), then (-1,9) ends it.
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 6f));

            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    // First rejection ends the ray, as on the white side, so a black piece at
                    // (-1,5) would leave the +z ray from (-1,3) empty.
                    break;
                }
            }
            // Cleared before the -z ray. From (-1,3) this ray keeps (-1,1) and then stops at
            // (-1,-1), which is outside the black half.
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            // Seven 2-unit steps toward +x, which is the full board width. Each step is kept only
            // while the previous ones were.
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 6f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 8f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 10f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 12f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 14f, squareHeight, pos.y));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 6f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 8f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 10f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 12f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 14f, squareHeight, pos.y));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }

            // canHit becomes true only when the ball lies on one of the four black rays' kept
            // squares.
            foreach (Vector3 pos in pieceMoveSquares)
            {
                if (_newInput._ballTrans.localPosition.x == pos.x
                    && _newInput._ballTrans.localPosition.z == pos.z)
                {
                    _newInput.canHit = true;
                }
            }
        }
        else if (pieceType == 2)
        {
            // The same eight L offsets as the white version; only the bounds and the blocker list
            // differ. Example: from (7,7), only (5,3) and (3,5) are inside the black half.
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y - 2f));

            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                // Each L target is judged on its own, with no break, because a jump is not stopped
                // by squares in between.
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
            }

            foreach (Vector3 pos in pieceMoveSquares)
            {
                if (_newInput._ballTrans.localPosition.x == pos.x
                    && _newInput._ballTrans.localPosition.z == pos.z)
                {
                    _newInput.canHit = true;
                }
            }
        }
        else if (pieceType == 3)
        {
            // Black diagonals, up to three steps each. From (1,3), the +x+z ray keeps (3,5) and
            // (5,7), then stops at (7,9).
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x + 6f, squareHeight, pos.y + 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    // Stops the current diagonal. The next Clear and refill still start from the
                    // field pos, so later diagonals are not affected.
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x - 6f, squareHeight, pos.y + 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            // Down-right from the black side. From (1,3) it keeps (3,1), then (5,-1) crosses out
            // of the black half and ends it.
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x + 6f, squareHeight, pos.y - 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x - 6f, squareHeight, pos.y - 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }

            // Ball test over all four black diagonals, run once after they are complete.
            foreach (Vector3 pos in pieceMoveSquares)
            {
                if (_newInput._ballTrans.localPosition.x == pos.x
                    && _newInput._ballTrans.localPosition.z == pos.z)
                {
                    _newInput.canHit = true;
                }
            }
        }
        else if (pieceType == 4)
        {
            // Black version of the eight-ray pattern: four diagonals, then the two z rays, then
            // the two x rays. The result list keeps that order.
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x + 6f, squareHeight, pos.y + 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x - 6f, squareHeight, pos.y + 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x + 6f, squareHeight, pos.y - 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x - 6f, squareHeight, pos.y - 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            // Straight +z ray for the eight-ray pattern. It follows the same three-step limit and
            // the same stop rule as pattern 1.
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 4f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 4f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 6f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            // Horizontal +x ray of up to seven steps. Example: from (3,7) it keeps (5,7) and (7,7)
            // if they are free, then (9,7) ends it.
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 4f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 6f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 8f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 10f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 12f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 14f, squareHeight, pos.y));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }
            possMoveSquares.Clear();
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 4f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 6f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 8f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 10f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 12f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 14f, squareHeight, pos.y));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;
                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
                else
                {
                    break;
                }
            }

            // Single ball check after all eight black rays have filled the list.
            foreach (Vector3 pos in pieceMoveSquares)
            {
                if (_newInput._ballTrans.localPosition.x == pos.x
                    && _newInput._ballTrans.localPosition.z == pos.z)
                {
                    _newInput.canHit = true;
                }
            }
        }
        else if (pieceType == 5)
        {
            // Eight one-step neighbours. Example: from (-7,1) only (-7,3), (-5,1) and (-5,3) stay
            // inside the black half.
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y));
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y + 2f));
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x + 2f, squareHeight, pos.y - 2f));
            possMoveSquares.Add(new Vector3(pos.x - 2f, squareHeight, pos.y + 2f));
            foreach (Vector3 pos in possMoveSquares)
            {
                canAdd = true;

                foreach (GameObject z in _newInput.blackList)
                {
                    if (pos.x == z.transform.localPosition.x
                        && pos.z == z.transform.localPosition.z)
                    {
                        canAdd = false;
                        break;
                    }
                }
                // Black-half bounds again. A neighbour across z = 0 is rejected even when it is
                // one step away.
                if (canAdd && pos.x <= 7f && pos.x >= -7f && pos.z <= 7f && pos.z >= 1f)
                {
                    pieceMoveSquares.Add(pos);
                }
            }

            // Last branch of the black method. canHit is set only when the ball is on a free
            // neighbouring square inside the black half.
            foreach (Vector3 pos in pieceMoveSquares)
            {
                if (_newInput._ballTrans.localPosition.x == pos.x
                    && _newInput._ballTrans.localPosition.z == pos.z)
                {
                    _newInput.canHit = true;
                }
            }

        }
    }
}
